#pragma warning disable 1591, 0612, 3021
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Autodesk.DataExchange.Geometry.Proto
{
    /// <summary>Holder for reflection information generated from brep.proto</summary>
    internal static class BrepReflection
    {
        #region Descriptor

        /// <summary>
        /// Set once by the static constructor; every later Descriptor read returns the same
        /// instance.
        /// </summary>
        private static FileDescriptor descriptor;

        public static FileDescriptor Descriptor => descriptor;

        static BrepReflection()
        {
            // Parses the serialized descriptor bytes and links them with the two dependency
            // descriptors, whose static initializers run here if they have not already. The
            // property names in the BrepTopologicalData entry are paired with the descriptor's
            // fields by position, so their order must match the field order in the serialized
            // descriptor; the enum type is registered separately as the file's enum.
            descriptor = FileDescriptor.FromGeneratedCode(
                System.Convert.FromBase64String(
                    string.Concat(
                        "CgpicmVwLnByb3RvEglGRFguUHJvdG8aFXN1YkVudGl0eVN0eWxlcy5wcm90", 
                        "bxocc3ViT2JqZWN0UGVyc2lzdGVudElkcy5wcm90byKlAgoTQnJlcFRvcG9s",
                        "b2dpY2FsRGF0YRIMCgRib2R5GAEgASgMEjIKD3N1YkVudGl0eVN0eWxlcxgC",
                        "IAEoCzIZLkZEWC5Qcm90by5TdWJFbnRpdHlTeWxlcxJDChdkYXRhSWRUb1Bl",
                        "cnNpc3RlbnRJZE1hcBgDIAEoCzIiLkZEWC5Qcm90by5EYXRhSWRUb1BlcnNp",
                        "c3RlbnRJZE1hcBI9ChJzb3VyY2VHZW9tZXRyeVR5cGUYBCABKA4yIS5GRFgu",
                        "UHJvdG8uU291cmNlR2VvbWV0cnlUeXBlRW51bRIYChBhbmd1bGFyVG9sZXJh",
                        "bmNlGA0gASgBEhcKD2xpbmVhclRvbGVyYW5jZRgOIAEoARIVCg1wYXJhVG9s",
                        "ZXJhbmNlGA8gASgBKoQCChZTb3VyY2VHZW9tZXRyeVR5cGVFbnVtEh8KG2tT",
                        "b3VyY2VHZW9tZXRyeVR5cGVfVW5rbm93bhAAEiEKHWtTb3VyY2VHZW9tZXRy",
                        "eVR5cGVfQnJlcE1peGVkEAESIQoda1NvdXJjZUdlb21ldHJ5VHlwZV9CcmVw",
                        "U29saWQQAhIhCh1rU291cmNlR2VvbWV0cnlUeXBlX0JyZXBTaGVldBADEh8K",
                        "G2tTb3VyY2VHZW9tZXRyeVR5cGVfU3VyZmFjZRAEEiAKHGtTb3VyY2VHZW9t",
                        "ZXRyeVR5cGVfQnJlcFdpcmUQBRIdChlrU291cmNlR2VvbWV0cnlUeXBlX0N1",
                        "cnZlEAZCA/gBAWIGcHJvdG8z")),
                    new FileDescriptor[]
                    {
                        global::Autodesk.DataExchange.Geometry.Proto.SubEntityStylesReflection.Descriptor, 
                        global::Autodesk.DataExchange.Geometry.Proto.SubObjectPersistentIdsReflection.Descriptor
                    },
                    new GeneratedClrTypeInfo(new[] { typeof(global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum), }, null, new GeneratedClrTypeInfo[] {
                        new GeneratedClrTypeInfo(typeof(global::Autodesk.DataExchange.Geometry.Proto.BrepTopologicalData), global::Autodesk.DataExchange.Geometry.Proto.BrepTopologicalData.Parser, new[]{ "Body", "SubEntityStyles", "DataIdToPersistentIdMap", "SourceGeometryType", "AngularTolerance", "LinearTolerance", "ParaTolerance" }, null, null, null, null)
                    }));
        }
        #endregion

    }
    #region Messages
    [global::ProtoBuf.ProtoContractAttribute()]
    internal sealed class BrepTopologicalData : pb::IMessage<BrepTopologicalData>
        , pb::IBufferMessage
    {
        /// <summary>
        /// One shared parser whose factory creates a fresh empty message for each parse, so parsed
        /// messages never share state.
        /// </summary>
        private static readonly pb::MessageParser<BrepTopologicalData> _parser = new pb::MessageParser<BrepTopologicalData>(() => new BrepTopologicalData());
        /// <summary>
        /// Holds fields read from the wire whose number or wire type this message does not
        /// recognize; stays null until one is seen.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<BrepTopologicalData> Parser => _parser;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor => global::Autodesk.DataExchange.Geometry.Proto.BrepReflection.Descriptor.MessageTypes[0];

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public BrepTopologicalData()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public BrepTopologicalData(BrepTopologicalData other):this()
        {
            // ByteString is immutable, so sharing the reference is enough, while the nested
            // messages are cloned so edits to the copy never reach the original.
            body_ = other.body_;
            subEntityStyles_ = other.subEntityStyles_ != null ? other.subEntityStyles_.Clone() : null;
            dataIdToPersistentIdMap_ = other.dataIdToPersistentIdMap_ != null ? other.dataIdToPersistentIdMap_.Clone() : null;
            sourceGeometryType_ = other.sourceGeometryType_;
            angularTolerance_ = other.angularTolerance_;
            linearTolerance_ = other.linearTolerance_;
            paraTolerance_ = other.paraTolerance_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public BrepTopologicalData Clone()
        {
            // Deep copy through the copy constructor: scalars and the body are shared by value or
            // immutably, nested messages and unknown fields are duplicated.
            return new BrepTopologicalData(this);
        }

        /// <summary>Field number for the "body" field.</summary>
        public const int BodyFieldNumber = 1;
        /// <summary>
        /// Starts as Empty rather than null, so Body is never null and the Length checks below need
        /// no null guard.
        /// </summary>
        private pb::ByteString body_ = pb::ByteString.Empty;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pb::ByteString Body
        {
            get => body_;
            // Rejects null with an exception; assign ByteString.Empty to clear the field instead.
            set => body_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }

        /// <summary>Field number for the "subEntityStyles" field.</summary>
        public const int SubEntityStylesFieldNumber = 2;
        /// <summary>
        /// Null means the field is absent; it is written only when non-null, and parsing or merging
        /// creates it on demand.
        /// </summary>
        private global::Autodesk.DataExchange.Geometry.Proto.SubEntitySyles subEntityStyles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Autodesk.DataExchange.Geometry.Proto.SubEntitySyles SubEntityStyles
        {
            get => subEntityStyles_;
            set => subEntityStyles_ = value;
        }

        /// <summary>Field number for the "dataIdToPersistentIdMap" field.</summary>
        public const int DataIdToPersistentIdMapFieldNumber = 3;
        private global::Autodesk.DataExchange.Geometry.Proto.DataIdToPersistentIdMap dataIdToPersistentIdMap_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Autodesk.DataExchange.Geometry.Proto.DataIdToPersistentIdMap DataIdToPersistentIdMap
        {
            get => dataIdToPersistentIdMap_;
            set => dataIdToPersistentIdMap_ = value;
        }

        /// <summary>Field number for the "sourceGeometryType" field.</summary>
        public const int SourceGeometryTypeFieldNumber = 4;
        /// <summary>
        /// The Unknown member is the default, and a message holding it writes no field 4 at all.
        /// </summary>
        private global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum sourceGeometryType_ = global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum.KSourceGeometryTypeUnknown;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum SourceGeometryType
        {
            get => sourceGeometryType_;
            set => sourceGeometryType_ = value;
        }

        /// <summary>Field number for the "angularTolerance" field.</summary>
        public const int AngularToleranceFieldNumber = 13;
        /// <summary>
        /// Field numbers 13 to 15 use wire type 1 (fixed 64-bit), which gives them tags 105, 113
        /// and 121 rather than small single-digit-based tags like fields 1 to 4.
        /// </summary>
        private double angularTolerance_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public double AngularTolerance
        {
            get => angularTolerance_;
            set => angularTolerance_ = value;
        }

        /// <summary>Field number for the "linearTolerance" field.</summary>
        public const int LinearToleranceFieldNumber = 14;
        private double linearTolerance_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public double LinearTolerance
        {
            get => linearTolerance_;
            set => linearTolerance_ = value;
        }

        /// <summary>Field number for the "paraTolerance" field.</summary>
        public const int ParaToleranceFieldNumber = 15;
        private double paraTolerance_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public double ParaTolerance
        {
            get => paraTolerance_;
            set => paraTolerance_ = value;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            // Null or an object of another type becomes null through the as cast and so compares
            // unequal.
            return Equals(other as BrepTopologicalData);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(BrepTopologicalData other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // ByteString's != compares contents, not references, so two separately read bodies
            // with the same bytes are equal.
            if (Body != other.Body) return false;
            // object.Equals treats two null nested messages as equal and otherwise defers to the
            // nested message's own Equals.
            if (!object.Equals(SubEntityStyles, other.SubEntityStyles)) return false;
            if (!object.Equals(DataIdToPersistentIdMap, other.DataIdToPersistentIdMap)) return false;
            if (SourceGeometryType != other.SourceGeometryType) return false;
            // Doubles are compared by bit pattern, so NaN equals an identical NaN and 0.0 differs
            // from -0.0, unlike ==.
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AngularTolerance, other.AngularTolerance)) return false;
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LinearTolerance, other.LinearTolerance)) return false;
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ParaTolerance, other.ParaTolerance)) return false;
            // Unknown fields take part in equality, so two messages differing only in unrecognized
            // data are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // XORs the hashes of the non-default fields into a seed of 1, so a message with every
            // field at its default hashes to 1; equal messages have equal field values and
            // therefore equal hashes.
            int hash = 1;
            if (Body.Length != 0) hash ^= Body.GetHashCode();
            if (subEntityStyles_ != null) hash ^= SubEntityStyles.GetHashCode();
            if (dataIdToPersistentIdMap_ != null) hash ^= DataIdToPersistentIdMap.GetHashCode();
            if (SourceGeometryType != global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum.KSourceGeometryTypeUnknown) hash ^= SourceGeometryType.GetHashCode();
            if (AngularTolerance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AngularTolerance);
            if (LinearTolerance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LinearTolerance);
            if (ParaTolerance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ParaTolerance);
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            // Produces a JSON rendering meant for logs and debugging.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Hands off to the buffer-based writer, which calls InternalWriteTo below.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
        {
            // Each tag is the field number times 8 plus the wire type: body is field 1,
            // length-delimited (type 2), so 1×8+2 = 10; field 2 gives 18, field 3 gives 26, and
            // the enum, field 4 as a varint (type 0), gives 32. Fields are written in field-number
            // order and only when not at their default.
            if (Body.Length != 0) {
                output.WriteRawTag(10);
                output.WriteBytes(Body);
            }
            if (subEntityStyles_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(SubEntityStyles);
            }
            if (dataIdToPersistentIdMap_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(DataIdToPersistentIdMap);
            }
            if (SourceGeometryType != global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum.KSourceGeometryTypeUnknown) {
                output.WriteRawTag(32);
                output.WriteEnum((int) SourceGeometryType);
            }
            // Field 13 with wire type 1: 13×8+1 = 105; likewise 14 gives 113 and 15 gives 121. A
            // value of -0.0 equals 0D under this check and so is not written.
            if (AngularTolerance != 0D) {
                output.WriteRawTag(105);
                output.WriteDouble(AngularTolerance);
            }
            if (LinearTolerance != 0D) {
                output.WriteRawTag(113);
                output.WriteDouble(LinearTolerance);
            }
            if (ParaTolerance != 0D) {
                output.WriteRawTag(121);
                output.WriteDouble(ParaTolerance);
            }
            // Unrecognized fields are appended last, so data this type does not understand
            // survives a read-then-write round trip.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            // Must mirror InternalWriteTo exactly, since a parent message uses this size as the
            // length prefix when nesting it; every tag here is below 128 and so fits in one varint
            // byte, hence each leading 1.
            int size = 0;
            if (Body.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeBytesSize(Body);
            }
            if (subEntityStyles_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(SubEntityStyles);
            }
            if (dataIdToPersistentIdMap_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataIdToPersistentIdMap);
            }
            if (SourceGeometryType != global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum.KSourceGeometryTypeUnknown) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SourceGeometryType);
            }
            if (AngularTolerance != 0D) {
                // A double is always 8 bytes on the wire, so with its one-byte tag it costs 9; all
                // three tolerances set add 27.
                size += 1 + 8;
            }
            if (LinearTolerance != 0D) {
                size += 1 + 8;
            }
            if (ParaTolerance != 0D) {
                size += 1 + 8;
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(BrepTopologicalData other)
        {
            // Merging null is a no-op.
            if (other == null) {
                return;
            }
            // Scalars and the body overwrite only when the source holds a non-default value, so
            // merging a message whose AngularTolerance is 0 leaves this one's tolerance unchanged;
            // merge cannot reset a field to its default.
            if (other.Body.Length != 0) {
                Body = other.Body;
            }
            if (other.subEntityStyles_ != null) {
                // Nested messages are merged field by field rather than replaced, creating an
                // empty target first when this side has none.
                if (subEntityStyles_ == null) {
                    SubEntityStyles = new global::Autodesk.DataExchange.Geometry.Proto.SubEntitySyles();
                }
                SubEntityStyles.MergeFrom(other.SubEntityStyles);
            }
            if (other.dataIdToPersistentIdMap_ != null) {
                if (dataIdToPersistentIdMap_ == null) {
                    DataIdToPersistentIdMap = new global::Autodesk.DataExchange.Geometry.Proto.DataIdToPersistentIdMap();
                }
                DataIdToPersistentIdMap.MergeFrom(other.DataIdToPersistentIdMap);
            }
            if (other.SourceGeometryType != global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum.KSourceGeometryTypeUnknown) {
                SourceGeometryType = other.SourceGeometryType;
            }
            if (other.AngularTolerance != 0D) {
                AngularTolerance = other.AngularTolerance;
            }
            if (other.LinearTolerance != 0D) {
                LinearTolerance = other.LinearTolerance;
            }
            if (other.ParaTolerance != 0D) {
                ParaTolerance = other.ParaTolerance;
            }
            // Combines both sets of unknown fields; the result stays null when neither side has
            // any.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input)
        {
            // Routes through the span-based parser, which ends up in InternalMergeFrom below.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at end of input, ending the loop; the tag ranges split the checks
            // into three groups so each tag is compared against only a few candidates.
            while ((tag = input.ReadTag()) != 0) {
                if (tag <= 26) {
                    if (tag == 10) {
                        // If the body appears more than once, the last value read wins.
                        Body = input.ReadBytes();
                        continue;
                    }
                    if (tag == 18) {
                        // A second occurrence of tag 18 merges into the message built by the first
                        // instead of replacing it, following protocol buffer merge rules.
                        if (subEntityStyles_ == null) {
                            SubEntityStyles = new global::Autodesk.DataExchange.Geometry.Proto.SubEntitySyles();
                        }
                        input.ReadMessage(SubEntityStyles);
                        continue;
                    }
                    if (tag == 26) {
                        if (dataIdToPersistentIdMap_ == null) {
                            DataIdToPersistentIdMap = new global::Autodesk.DataExchange.Geometry.Proto.DataIdToPersistentIdMap();
                        }
                        input.ReadMessage(DataIdToPersistentIdMap);
                        continue;
                    }
                } else if (tag <= 105) {
                    if (tag == 32) {
                        // The raw integer is cast without a range check, so a number with no named
                        // enum member is kept as that number.
                        SourceGeometryType = (global::Autodesk.DataExchange.Geometry.Proto.SourceGeometryTypeEnum) input.ReadEnum();
                        continue;
                    }
                    if (tag == 105) {
                        AngularTolerance = input.ReadDouble();
                        continue;
                    }
                } else {
                    if (tag == 113) {
                        LinearTolerance = input.ReadDouble();
                        continue;
                    }
                    if (tag == 121) {
                        ParaTolerance = input.ReadDouble();
                        continue;
                    }
                }
                // Any tag not matched above, including a known field number sent with another wire
                // type (for example 9, field 1 as fixed 64-bit), is stored as an unknown field
                // rather than dropped.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            }
        }

    }

    #endregion


}

#pragma warning restore 1591, 0612, 3021
