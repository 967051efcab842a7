/*
 * Protocol Buffers message classes for the frame-sync wire format: integer and float vectors, an
 * Action that holds either a Move or a Jump, an ActionSet list, a ClientStatus pose, and a
 * ClientFrame of index plus actions. A static constructor builds the file descriptor from embedded
 * bytes, and each class's Descriptor picks its entry by index. Following proto3 rules, a field
 * holding its default (0, false set only for Jump, or null) is not written. Parsing merges into
 * the existing object and skips unknown tags. GameServer gathers the ActionSet of each incoming
 * ClientFrame and appends it per actor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Velriza.Protocol.Photon.Client {

  /// <summary>Holder for reflection information generated from photon_client.proto</summary>
  public static class PhotonClientReflection {

    #region Descriptor
    /// <summary>File descriptor for photon_client.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The type initializer runs before the first read, so the descriptor is already built when
      // it is returned.
      get { return descriptor; }
    }
    /// <summary>
    /// Set exactly once, by the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Rebuilds the file descriptor from the embedded Base64 text when the class is first used.
    /// Every message class reaches its schema through this.
    /// </summary>
    static PhotonClientReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNwaG90b25fY2xpZW50LnByb3RvIisKCFZlY3RvcjNpEgkKAXgYASABKAUS",
            "CQoBeRgCIAEoBRIJCgF6GAMgASgFIisKCFZlY3RvcjNmEgkKAXgYASABKAIS",
            "CQoBeRgCIAEoAhIJCgF6GAMgASgCImQKBkFjdGlvbhIcCgRtb3ZlGAEgASgL",
            "MgwuQWN0aW9uLk1vdmVIABIOCgRqdW1wGAIgASgISAAaJAoETW92ZRIcCglk",
            "aXJlY3Rpb24YASABKAsyCS5WZWN0b3IzaUIGCgR0eXBlIiUKCUFjdGlvblNl",
            "dBIYCgdhY3Rpb25zGAEgAygLMgcuQWN0aW9uIkgKDENsaWVudFN0YXR1cxIb",
            "Cghwb3NpdGlvbhgBIAEoCzIJLlZlY3RvcjNmEhsKCHJvdGF0aW9uGAIgASgL",
            "MgkuVmVjdG9yM2YiQgoLQ2xpZW50RnJhbWUSEwoLZnJhbWVfaW5kZXgYASAB",
            "KA0SHgoKYWN0aW9uX3NldBgCIAEoCzIKLkFjdGlvblNldCLyAQoLU2VydmVy",
            "RnJhbWUSEwoLZnJhbWVfaW5kZXgYASABKA0SKgoHYWN0aW9ucxgCIAMoCzIZ",
            "LlNlcnZlckZyYW1lLkFjdGlvbnNFbnRyeRIoCgZzdGF0dXMYAyADKAsyGC5T",
            "ZXJ2ZXJGcmFtZS5TdGF0dXNFbnRyeRo6CgxBY3Rpb25zRW50cnkSCwoDa2V5",
            "GAEgASgNEhkKBXZhbHVlGAIgASgLMgouQWN0aW9uU2V0OgI4ARo8CgtTdGF0",
            "dXNFbnRyeRILCgNrZXkYASABKA0SHAoFdmFsdWUYAiABKAsyDS5DbGllbnRT",
            "dGF0dXM6AjgBQiGqAh5WZWxyaXphLlByb3RvY29sLlBob3Rvbi5DbGllbnRi",
            "BnByb3RvMw=="));
      // Links the descriptor to the CLR types. The file has no dependencies. Each entry gives a
      // type, its parser, its property names in field order and its oneof names ("Type" for
      // Action). The list order matches the MessageTypes indices used below: Vector3i 0, Vector3f
      // 1, Action 2, ActionSet 3, ClientStatus 4, ClientFrame 5. The final two nulls under
      // ServerFrame are its two map-entry types, which have no class of their own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.Vector3i), global::Velriza.Protocol.Photon.Client.Vector3i.Parser, new[]{ "X", "Y", "Z" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.Vector3f), global::Velriza.Protocol.Photon.Client.Vector3f.Parser, new[]{ "X", "Y", "Z" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.Action), global::Velriza.Protocol.Photon.Client.Action.Parser, new[]{ "Move", "Jump" }, new[]{ "Type" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.Action.Types.Move), global::Velriza.Protocol.Photon.Client.Action.Types.Move.Parser, new[]{ "Direction" }, null, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.ActionSet), global::Velriza.Protocol.Photon.Client.ActionSet.Parser, new[]{ "Actions" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.ClientStatus), global::Velriza.Protocol.Photon.Client.ClientStatus.Parser, new[]{ "Position", "Rotation" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.ClientFrame), global::Velriza.Protocol.Photon.Client.ClientFrame.Parser, new[]{ "FrameIndex", "ActionSet" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Velriza.Protocol.Photon.Client.ServerFrame), global::Velriza.Protocol.Photon.Client.ServerFrame.Parser, new[]{ "FrameIndex", "Actions", "Status" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, })
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Three 32-bit integer components. Move uses it as its direction.
  /// </summary>
  public sealed class Vector3i : pb::IMessage<Vector3i> {
    /// <summary>
    /// One shared parser; it makes an empty instance and merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<Vector3i> _parser = new pb::MessageParser<Vector3i>(() => new Vector3i());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Vector3i> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3i() {
    }

    /// <summary>
    /// The fields are plain ints, so this copy is already independent of the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3i(Vector3i other) : this() {
      x_ = other.x_;
      y_ = other.y_;
      z_ = other.z_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3i Clone() {
      return new Vector3i(this);
    }

    /// <summary>Field number for the "x" field.</summary>
    public const int XFieldNumber = 1;
    /// <summary>
    /// The backing field for X. It defaults to 0, and 0 means "not present" on the wire.
    /// </summary>
    private int x_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    /// <summary>Field number for the "y" field.</summary>
    public const int YFieldNumber = 2;
    private int y_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    /// <summary>Field number for the "z" field.</summary>
    public const int ZFieldNumber = 3;
    private int z_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Z {
      get { return z_; }
      set {
        z_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Vector3i);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Vector3i other) {
      // A null argument is never equal; the same instance always is.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (X != other.X) return false;
      if (Y != other.Y) return false;
      if (Z != other.Z) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-zero field, so equal vectors always hash the same.
      // Different vectors can collide: with X = Y = 5 the two hashes cancel, leaving 1, the same
      // as the all-zero vector.
      int hash = 1;
      if (X != 0) hash ^= X.GetHashCode();
      if (Y != 0) hash ^= Y.GetHashCode();
      if (Z != 0) hash ^= Z.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Prints the message as diagnostic JSON, for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0. Zero components are skipped, so an
      // all-zero vector writes no bytes at all.
      if (X != 0) {
        output.WriteRawTag(8);
        // Protocol Buffers encodes a negative int32 as a 10-byte varint, so negative components
        // cost more than small positive ones.
        output.WriteInt32(X);
      }
      if (Y != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Y);
      }
      if (Z != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Z);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte plus its varint length. For example, X = 300 adds 1
      // + 2 = 3 bytes, and X = 5 adds 1 + 1 = 2.
      int size = 0;
      if (X != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(X);
      }
      if (Y != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Y);
      }
      if (Z != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Z);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Vector3i other) {
      // Only non-zero fields of the other vector overwrite this one, so merging can never reset a
      // component back to 0.
      if (other == null) {
        return;
      }
      if (other.X != 0) {
        X = other.X;
      }
      if (other.Y != 0) {
        Y = other.Y;
      }
      if (other.Z != 0) {
        Z = other.Z;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 when the input ends, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        // A wire type of 4 closes a group, so reading stops and control returns to the enclosing
        // message.
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            // Unknown fields are skipped, so input carrying extra fields still parses.
            input.SkipLastField();
            break;
          // Tags 8, 16 and 24 are fields 1, 2 and 3 as varints, matching what WriteTo emits.
          case 8: {
            X = input.ReadInt32();
            break;
          }
          case 16: {
            Y = input.ReadInt32();
            break;
          }
          case 24: {
            Z = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Three float components. ClientStatus uses it for position and rotation.
  /// </summary>
  public sealed class Vector3f : pb::IMessage<Vector3f> {
    private static readonly pb::MessageParser<Vector3f> _parser = new pb::MessageParser<Vector3f>(() => new Vector3f());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Vector3f> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3f() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3f(Vector3f other) : this() {
      x_ = other.x_;
      y_ = other.y_;
      z_ = other.z_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Vector3f Clone() {
      return new Vector3f(this);
    }

    /// <summary>Field number for the "x" field.</summary>
    public const int XFieldNumber = 1;
    /// <summary>
    /// The backing field for X. A value of 0 is treated as absent when writing.
    /// </summary>
    private float x_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    /// <summary>Field number for the "y" field.</summary>
    public const int YFieldNumber = 2;
    private float y_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    /// <summary>Field number for the "z" field.</summary>
    public const int ZFieldNumber = 3;
    private float z_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Z {
      get { return z_; }
      set {
        z_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Vector3f);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Vector3f other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats are compared by their bit pattern, so a NaN equals the same NaN, while 0 and -0
      // count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(X, other.X)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Y, other.Y)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Z, other.Z)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The != 0F test is also false for -0, so -0 adds nothing to the hash, just as +0 does.
      if (X != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(X);
      if (Y != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Y);
      if (Z != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Z);
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (X != 0F) {
        // Tag 13 is field 1 with wire type 5 (fixed 32-bit): 1 << 3 | 5. Since -0 compares equal
        // to 0, a -0 component is not written and reads back as +0.
        output.WriteRawTag(13);
        output.WriteFloat(X);
      }
      if (Y != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Y);
      }
      if (Z != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(Z);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (X != 0F) {
        // A fixed 32-bit float always takes 4 bytes plus one tag byte, so a vector with all three
        // components set is 15 bytes.
        size += 1 + 4;
      }
      if (Y != 0F) {
        size += 1 + 4;
      }
      if (Z != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Vector3f other) {
      if (other == null) {
        return;
      }
      // Only non-zero components overwrite this vector during a merge.
      if (other.X != 0F) {
        X = other.X;
      }
      if (other.Y != 0F) {
        Y = other.Y;
      }
      if (other.Z != 0F) {
        Z = other.Z;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tags 13, 21 and 29 are fields 1, 2 and 3 with the fixed 32-bit wire type.
          case 13: {
            X = input.ReadFloat();
            break;
          }
          case 21: {
            Y = input.ReadFloat();
            break;
          }
          case 29: {
            Z = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One player action: the "Type" oneof holds either a Move or a Jump, never both. Both cases
  /// share the single object field type_, and typeCase_ records which one is held.
  /// </summary>
  public sealed class Action : pb::IMessage<Action> {
    private static readonly pb::MessageParser<Action> _parser = new pb::MessageParser<Action>(() => new Action());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Action> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Action() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Action(Action other) : this() {
      // A Move is copied in depth through its Clone. A Jump is a bool and is copied directly. A
      // source with no case leaves the copy empty.
      switch (other.TypeCase) {
        case TypeOneofCase.Move:
          Move = other.Move.Clone();
          break;
        case TypeOneofCase.Jump:
          Jump = other.Jump;
          break;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Action Clone() {
      return new Action(this);
    }

    /// <summary>Field number for the "move" field.</summary>
    public const int MoveFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Velriza.Protocol.Photon.Client.Action.Types.Move Move {
      // Returns null unless the current case is Move, even when a Jump is held.
      get { return typeCase_ == TypeOneofCase.Move ? (global::Velriza.Protocol.Photon.Client.Action.Types.Move) type_ : null; }
      set {
        type_ = value;
        // Setting a Move replaces any Jump; setting null clears the whole oneof.
        typeCase_ = value == null ? TypeOneofCase.None : TypeOneofCase.Move;
      }
    }

    /// <summary>Field number for the "jump" field.</summary>
    public const int JumpFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Jump {
      // Reads false both when no jump is set and when the case is Move.
      get { return HasJump ? (bool) type_ : false; }
      set {
        type_ = value;
        // Assigning any value, even false, makes Jump the case. HasJump then reads true, and the
        // false value is still written out, costing 2 bytes.
        typeCase_ = TypeOneofCase.Jump;
      }
    }
    /// <summary>Gets whether the "jump" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasJump {
      get { return typeCase_ == TypeOneofCase.Jump; }
    }
    /// <summary> Clears the value of the oneof if it's currently set to "jump" </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearJump() {
      // Clears only when the current case is Jump; a held Move is left alone.
      if (HasJump) {
        ClearType();
      }
    }

    /// <summary>
    /// Holds the Move object or the boxed bool, whichever case typeCase_ names.
    /// </summary>
    private object type_;
    /// <summary>Enum of possible cases for the "type" oneof.</summary>
    public enum TypeOneofCase {
      None = 0,
      Move = 1,
      Jump = 2,
    }
    /// <summary>
    /// Starts as None, so a new Action is empty and writes no bytes.
    /// </summary>
    private TypeOneofCase typeCase_ = TypeOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TypeOneofCase TypeCase {
      get { return typeCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearType() {
      // Resets both the case and the stored value, dropping a Move or a Jump alike.
      typeCase_ = TypeOneofCase.None;
      type_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Action);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Action other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The case is compared too, so a Jump set to false differs from an empty Action, even though
      // both read Jump as false and Move as null.
      if (!object.Equals(Move, other.Move)) return false;
      if (Jump != other.Jump) return false;
      if (TypeCase != other.TypeCase) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Mixes in the held value and the case number, so empty and Jump-false still hash
      // differently.
      if (typeCase_ == TypeOneofCase.Move) hash ^= Move.GetHashCode();
      if (HasJump) hash ^= Jump.GetHashCode();
      hash ^= (int) typeCase_;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (typeCase_ == TypeOneofCase.Move) {
        // Tag 10 is field 1 with wire type 2 (length-delimited). WriteMessage writes the Move's
        // length and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Move);
      }
      if (HasJump) {
        // Tag 16 is field 2 as a varint bool.
        output.WriteRawTag(16);
        output.WriteBool(Jump);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (typeCase_ == TypeOneofCase.Move) {
        // The tag byte plus the Move's length prefix and body. An empty Move costs 1 + 1 = 2
        // bytes, its length 0 still written.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Move);
      }
      if (HasJump) {
        // One tag byte and one byte for the bool.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Action other) {
      if (other == null) {
        return;
      }
      // An incoming Move is merged field by field into this Action's Move. A new Move is created
      // when the case was Jump or None, which replaces the Jump. An incoming Jump simply
      // overwrites.
      switch (other.TypeCase) {
        case TypeOneofCase.Move:
          if (Move == null) {
            Move = new global::Velriza.Protocol.Photon.Client.Action.Types.Move();
          }
          Move.MergeFrom(other.Move);
          break;
        case TypeOneofCase.Jump:
          Jump = other.Jump;
          break;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A Move that is already held is merged into the new builder first, so repeated move
            // fields in the input combine rather than replace. The builder is then assigned,
            // making Move the case.
            global::Velriza.Protocol.Photon.Client.Action.Types.Move subBuilder = new global::Velriza.Protocol.Photon.Client.Action.Types.Move();
            if (typeCase_ == TypeOneofCase.Move) {
              subBuilder.MergeFrom(Move);
            }
            input.ReadMessage(subBuilder);
            Move = subBuilder;
            break;
          }
          case 16: {
            // A jump read here replaces any Move read earlier, as a oneof keeps only the last
            // case.
            Jump = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Action message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// The move payload: one integer direction vector, which may be absent.
      /// </summary>
      public sealed class Move : pb::IMessage<Move> {
        private static readonly pb::MessageParser<Move> _parser = new pb::MessageParser<Move>(() => new Move());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Move> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Found through the parent Action's descriptor, as its first nested type.
          get { return global::Velriza.Protocol.Photon.Client.Action.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Move() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Move(Move other) : this() {
          // The direction is cloned, so the copy shares no vector with its source.
          direction_ = other.direction_ != null ? other.direction_.Clone() : null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Move Clone() {
          return new Move(this);
        }

        /// <summary>Field number for the "direction" field.</summary>
        public const int DirectionFieldNumber = 1;
        private global::Velriza.Protocol.Photon.Client.Vector3i direction_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Velriza.Protocol.Photon.Client.Vector3i Direction {
          get { return direction_; }
          set {
            direction_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Move);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Move other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (!object.Equals(Direction, other.Direction)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // An absent direction adds nothing, so an empty Move hashes to 1.
          if (direction_ != null) hash ^= Direction.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // With no direction set, a Move writes nothing and its body is zero bytes long.
          if (direction_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Direction);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (direction_ != null) {
            // For example, direction (1, 2, 3) has a 6-byte body, so this adds 1 + 1 + 6 = 8.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Direction);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Move other) {
          if (other == null) {
            return;
          }
          if (other.direction_ != null) {
            // An empty vector is created before merging, so only the other's non-zero components
            // land in it.
            if (direction_ == null) {
              Direction = new global::Velriza.Protocol.Photon.Client.Vector3i();
            }
            Direction.MergeFrom(other.Direction);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            if ((tag & 7) == 4) {
              // Abort on any end group tag.
              return;
            }
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                // Reads into the existing direction, so two direction fields in the input merge
                // component by component.
                if (direction_ == null) {
                  Direction = new global::Velriza.Protocol.Photon.Client.Vector3i();
                }
                input.ReadMessage(Direction);
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

  /// <summary>
  /// An ordered list of actions. A ClientFrame carries one, and GameServer appends each client's
  /// incoming actions per actor.
  /// </summary>
  public sealed class ActionSet : pb::IMessage<ActionSet> {
    private static readonly pb::MessageParser<ActionSet> _parser = new pb::MessageParser<ActionSet>(() => new ActionSet());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActionSet> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 3 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionSet() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionSet(ActionSet other) : this() {
      // The copy gets its own list, so adding to it leaves the source unchanged.
      actions_ = other.actions_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionSet Clone() {
      return new ActionSet(this);
    }

    /// <summary>Field number for the "actions" field.</summary>
    public const int ActionsFieldNumber = 1;
    /// <summary>
    /// Each action is written as its own tag-10 length-delimited entry, and the same codec reads
    /// them back.
    /// </summary>
    private static readonly pb::FieldCodec<global::Velriza.Protocol.Photon.Client.Action> _repeated_actions_codec
        = pb::FieldCodec.ForMessage(10, global::Velriza.Protocol.Photon.Client.Action.Parser);
    /// <summary>
    /// Read-only and created with the object, so Actions is never null. Callers fill it by adding
    /// to it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Velriza.Protocol.Photon.Client.Action> actions_ = new pbc::RepeatedField<global::Velriza.Protocol.Photon.Client.Action>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Velriza.Protocol.Photon.Client.Action> Actions {
      get { return actions_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActionSet);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActionSet other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Lists are equal when they hold equal actions in the same order.
      if(!actions_.Equals(other.actions_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= actions_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing.
      actions_.WriteTo(output, _repeated_actions_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += actions_.CalculateSize(_repeated_actions_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActionSet other) {
      if (other == null) {
        return;
      }
      // Merging appends the other's actions after the existing ones rather than replacing them,
      // the same appending GameServer does for repeated client frames.
      actions_.Add(other.actions_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 entry read appends one parsed action, keeping input order.
            actions_.AddEntriesFrom(input, _repeated_actions_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// An actor's pose as two float vectors, position and rotation; either can be null, meaning
  /// absent. GameServer fills its frame status from each actor's ServerStatus.
  /// </summary>
  public sealed class ClientStatus : pb::IMessage<ClientStatus> {
    private static readonly pb::MessageParser<ClientStatus> _parser = new pb::MessageParser<ClientStatus>(() => new ClientStatus());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ClientStatus> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 4 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientStatus() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientStatus(ClientStatus other) : this() {
      // Both vectors are cloned when present and stay null when not.
      position_ = other.position_ != null ? other.position_.Clone() : null;
      rotation_ = other.rotation_ != null ? other.rotation_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientStatus Clone() {
      return new ClientStatus(this);
    }

    /// <summary>Field number for the "position" field.</summary>
    public const int PositionFieldNumber = 1;
    private global::Velriza.Protocol.Photon.Client.Vector3f position_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Velriza.Protocol.Photon.Client.Vector3f Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    /// <summary>Field number for the "rotation" field.</summary>
    public const int RotationFieldNumber = 2;
    private global::Velriza.Protocol.Photon.Client.Vector3f rotation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Velriza.Protocol.Photon.Client.Vector3f Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ClientStatus);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ClientStatus other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two absent vectors compare equal. An absent vector and a present all-zero vector do not.
      if (!object.Equals(Position, other.Position)) return false;
      if (!object.Equals(Rotation, other.Rotation)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (position_ != null) hash ^= Position.GetHashCode();
      if (rotation_ != null) hash ^= Rotation.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (position_ != null) {
        // Tag 10 is field 1, position, length-delimited. Tag 18 below is field 2, rotation: 2 << 3
        // | 2.
        output.WriteRawTag(10);
        output.WriteMessage(Position);
      }
      if (rotation_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Rotation);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (position_ != null) {
        // For example, a position of (1, 0, 0) has a 5-byte body, so this adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
      }
      if (rotation_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ClientStatus other) {
      if (other == null) {
        return;
      }
      // Each present vector is merged into an existing or new one, so only non-zero components
      // change.
      if (other.position_ != null) {
        if (position_ == null) {
          Position = new global::Velriza.Protocol.Photon.Client.Vector3f();
        }
        Position.MergeFrom(other.Position);
      }
      if (other.rotation_ != null) {
        if (rotation_ == null) {
          Rotation = new global::Velriza.Protocol.Photon.Client.Vector3f();
        }
        Rotation.MergeFrom(other.Rotation);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Reads into the existing vector, so a repeated position field merges rather than
          // replaces.
          case 10: {
            if (position_ == null) {
              Position = new global::Velriza.Protocol.Photon.Client.Vector3f();
            }
            input.ReadMessage(Position);
            break;
          }
          case 18: {
            if (rotation_ == null) {
              Rotation = new global::Velriza.Protocol.Photon.Client.Vector3f();
            }
            input.ReadMessage(Rotation);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One client tick: a frame index and an optional action set. GameServer.OnClientFrame adds the
  /// set's actions for that actor and skips a frame whose set is null.
  /// </summary>
  public sealed class ClientFrame : pb::IMessage<ClientFrame> {
    private static readonly pb::MessageParser<ClientFrame> _parser = new pb::MessageParser<ClientFrame>(() => new ClientFrame());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ClientFrame> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the file descriptor's message list.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientFrame() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientFrame(ClientFrame other) : this() {
      frameIndex_ = other.frameIndex_;
      // The action set is cloned, so later changes to either frame's list stay separate.
      actionSet_ = other.actionSet_ != null ? other.actionSet_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClientFrame Clone() {
      return new ClientFrame(this);
    }

    /// <summary>Field number for the "frame_index" field.</summary>
    public const int FrameIndexFieldNumber = 1;
    /// <summary>
    /// An unsigned 32-bit counter. A value of 0 counts as absent on the wire.
    /// </summary>
    private uint frameIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint FrameIndex {
      get { return frameIndex_; }
      set {
        frameIndex_ = value;
      }
    }

    /// <summary>Field number for the "action_set" field.</summary>
    public const int ActionSetFieldNumber = 2;
    private global::Velriza.Protocol.Photon.Client.ActionSet actionSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Velriza.Protocol.Photon.Client.ActionSet ActionSet {
      get { return actionSet_; }
      set {
        actionSet_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ClientFrame);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ClientFrame other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The index is compared first, then the action set, where two nulls count as equal.
      if (FrameIndex != other.FrameIndex) return false;
      if (!object.Equals(ActionSet, other.ActionSet)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero index and an absent action set add nothing, so an empty frame hashes to 1.
      if (FrameIndex != 0) hash ^= FrameIndex.GetHashCode();
      if (actionSet_ != null) hash ^= ActionSet.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (FrameIndex != 0) {
        // Tag 8 is field 1 as a varint. Index 0 is not written at all.
        output.WriteRawTag(8);
        output.WriteUInt32(FrameIndex);
      }
      if (actionSet_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ActionSet);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FrameIndex != 0) {
        // For example, frame index 200 needs a 2-byte varint, so this adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(FrameIndex);
      }
      if (actionSet_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionSet);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ClientFrame other) {
      if (other == null) {
        return;
      }
      // A zero index never overwrites this one. An incoming action set is merged, which appends
      // its actions to any already held.
      if (other.FrameIndex != 0) {
        FrameIndex = other.FrameIndex;
      }
      if (other.actionSet_ != null) {
        if (actionSet_ == null) {
          ActionSet = new global::Velriza.Protocol.Photon.Client.ActionSet();
        }
        ActionSet.MergeFrom(other.ActionSet);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // A repeated frame_index field keeps the last value read.
            FrameIndex = input.ReadUInt32();
            break;
          }
          case 18: {
            // Reading into the existing set means a second action_set field appends its actions to
            // the first.
            if (actionSet_ == null) {
              ActionSet = new global::Velriza.Protocol.Photon.Client.ActionSet();
            }
            input.ReadMessage(ActionSet);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
