// Stand-in for the Google.ProtoBuf attributes of the old protobuf-net release that HouseDataVersion (002) is marked
// with. The served protobuf-net package names them ProtoBuf.*, so these two plain attributes keep the markings compiling;
// they carry the member numbers and do nothing else.
using System;

namespace Google.ProtoBuf
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class ProtoContractAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ProtoMemberAttribute : Attribute
    {
        public ProtoMemberAttribute(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; private set; }
    }
}
