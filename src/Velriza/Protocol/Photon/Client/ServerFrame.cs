/*
 * Protocol Buffers message for one server frame: a frame index plus two maps keyed by uint, one
 * holding ActionSet values and one holding ClientStatus values. Serialization follows proto3
 * rules, so a zero frame index is not written and each map entry is written as its own nested
 * key/value record. Parsing through Parser or MergeFrom fills the same fields on top of any
 * existing content and skips unknown tags. Equality, hashing and cloning all cover the index and
 * both maps.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Velriza.Protocol.Photon.Client {
  #region Messages
  public sealed class ServerFrame : pb::IMessage<ServerFrame> {
    /// <summary>
    /// Shared parser that creates a fresh instance for each parse and merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<ServerFrame> _parser = new pb::MessageParser<ServerFrame>(() => new ServerFrame());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerFrame() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerFrame(ServerFrame other) : this() {
      frameIndex_ = other.frameIndex_;
      // Both maps are cloned so the copy does not share map instances with the source.
      actions_ = other.actions_.Clone();
      status_ = other.status_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ServerFrame> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is the message type at position 6 of the generated file descriptor, so it
      // depends on the message order there.
      get { return global::Velriza.Protocol.Photon.Client.PhotonClientReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ServerFrame Clone() {
      return new ServerFrame(this);
    }

    /// <summary>Field number for the "frame_index" field.</summary>
    public const int FrameIndexFieldNumber = 1;
    private uint frameIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint FrameIndex {
      get { return frameIndex_; }
      set {
        frameIndex_ = value;
      }
    }

    /// <summary>Field number for the "actions" field.</summary>
    public const int ActionsFieldNumber = 2;
    /// <summary>
    /// Each entry's key uses tag 8 (field 1, varint) and its value tag 18 (field 2,
    /// length-delimited); whole entries go under outer tag 18, field 2.
    /// </summary>
    private static readonly pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ActionSet>.Codec _map_actions_codec
        = new pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ActionSet>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::Velriza.Protocol.Photon.Client.ActionSet.Parser), 18);
    private readonly pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ActionSet> actions_ = new pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ActionSet>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ActionSet> Actions {
      get { return actions_; }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 3;
    /// <summary>
    /// Same entry layout as actions, but whole entries go under outer tag 26, field 3
    /// length-delimited.
    /// </summary>
    private static readonly pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ClientStatus>.Codec _map_status_codec
        = new pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ClientStatus>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::Velriza.Protocol.Photon.Client.ClientStatus.Parser), 26);
    private readonly pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ClientStatus> status_ = new pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ClientStatus>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<uint, global::Velriza.Protocol.Photon.Client.ClientStatus> Status {
      get { return status_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ServerFrame);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ServerFrame other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (FrameIndex != other.FrameIndex) return false;
      if (!Actions.Equals(other.Actions)) return false;
      if (!Status.Equals(other.Status)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in each part; a zero index leaves the hash unchanged, matching that
      // zero is the default.
      if (FrameIndex != 0) hash ^= FrameIndex.GetHashCode();
      hash ^= Actions.GetHashCode();
      hash ^= Status.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with varint wire type; the default 0 is omitted.
      if (FrameIndex != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(FrameIndex);
      }
      actions_.WriteTo(output, _map_actions_codec);
      status_.WriteTo(output, _map_status_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FrameIndex != 0) {
        // One byte for the tag plus the varint length, e.g. FrameIndex 300 takes 1 + 2 = 3 bytes
        // and 100 takes 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(FrameIndex);
      }
      size += actions_.CalculateSize(_map_actions_codec);
      size += status_.CalculateSize(_map_status_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ServerFrame other) {
      if (other == null) {
        return;
      }
      // A zero index in other counts as unset and does not overwrite this one; map entries are
      // added to the existing maps.
      if (other.FrameIndex != 0) {
        FrameIndex = other.FrameIndex;
      }
      actions_.Add(other.actions_);
      status_.Add(other.status_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, ending the loop; a map tag may occur many times,
      // one entry per occurrence.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped rather than rejected, so input carrying extra fields
            // still parses.
            input.SkipLastField();
            break;
          case 8: {
            FrameIndex = input.ReadUInt32();
            break;
          }
          case 18: {
            actions_.AddEntriesFrom(input, _map_actions_codec);
            break;
          }
          case 26: {
            status_.AddEntriesFrom(input, _map_status_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
