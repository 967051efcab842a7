/*
 * Converts Unity vectors to and from two network vector types: Vector3i stores each component as
 * an int in thousandths, truncated toward zero, so 1.2345 becomes 1234 and reads back as 1.234,
 * while Vector3f copies the floats unchanged.
 */
using UnityEngine;

namespace Velriza.Protocol.Photon.Client
{
    public static class ProtoUtility
    {
        const float ACCURACY = 1000;
        public static Vector3i ToNetworkVector3Int(this Vector3 value)
        {
            return new Vector3i()
            {
                X = (int)(value.x * ACCURACY),
                Y = (int)(value.y * ACCURACY),
                Z = (int)(value.z * ACCURACY)
            };
        }

        public static Vector3f ToNetworkVector3f(this Vector3 value)
        {
            return new Vector3f()
            {
                X = value.x,
                Y = value.y,
                Z = value.z
            };
        }

        public static Vector3 ToVector3(this Vector3i value)
        {
            return new Vector3(value.X, value.Y, value.Z) / ACCURACY;
        }
        public static Vector3 ToVector3(this Vector3f value)
        {
            return new Vector3(value.X, value.Y, value.Z);
        }
    }
}
