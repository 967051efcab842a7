using ExitGames.Client.Photon;
using Photon.Realtime;

namespace Velriza.Client.Photon.Extension
{
    /// <summary>
    /// Typed access to the custom properties of a Photon room or player; a key never set reads default(T).
    /// </summary>
    public static class PropertyExtension
    {
        public static void SetRoomProperty<T>(this Room room, string key, T value)
        {
            room.SetCustomProperties(new Hashtable { { key, value } });
        }

        public static T GetRoomProperty<T>(this Room room, string key)
        {
            return room.CustomProperties[key] is T value ? value : default(T);
        }

        public static void SetPlayerProperty<T>(this Player player, string key, T value)
        {
            player.SetCustomProperties(new Hashtable { { key, value } });
        }

        public static T GetPlayerProperty<T>(this Player player, string key)
        {
            return player.CustomProperties[key] is T value ? value : default(T);
        }
    }
}
