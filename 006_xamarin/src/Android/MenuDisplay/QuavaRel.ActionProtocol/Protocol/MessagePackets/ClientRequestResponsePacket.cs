/*
 * Reports the outcome of a request as a status byte. For any status other than 1, a code byte and
 * an optional UTF info string follow. GetNackDescription maps known info strings to MessageStrings
 * entries and returns any other text unchanged. Serialization always writes all three fields.
 */
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using System;
using QuavaRel.ActionProtocol.Protocol;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets
{
    public class ClientRequestResponsePacket : MessagePacket, IResult
    {
        /// <summary>
        /// The status byte, the code byte and one more byte, counted together with the info
        /// string's characters. For example, info "DATA TOO LONG" gives 3 + 13 = 16.
        /// </summary>
        private int _baseLength = 3;

        /// <summary>
        /// Status values: 1 means performed and 2 a negative acknowledgement; parsing tests only
        /// for 1.
        /// </summary>
        public static class RequestState
        {
            public const int Performed = 1;
            public const int Nack = 2;
        }

        public ClientRequestResponsePacket(int id) : base(id, MessagePacketType.RequestResponse)
        {
            // -1 marks fields that have not been read yet.
            Status = -1;
            NackCode = -1;
        }
        public ClientRequestResponsePacket(int id, int x1, int x2, string str) : base(id, MessagePacketType.RequestResponse)
        {
            Status = x1;
            NackCode = x2;
            NackInfo = str;
        }

        public int Status { get; private set; }

        public int NackCode { get; private set; }

        public string NackInfo { get; set; }

        /// <summary>
        /// Matches are exact and case-sensitive. Returns an empty string when NackInfo is null.
        /// </summary>
        public string GetNackDescription()
        {
            if (this.NackInfo != null)
            {
                if (this.NackInfo.Equals("VARNAME FORMAT"))
                {
                    return MessageStrings.VardbVarnameFormat;
                }
                if (this.NackInfo.Equals("NO API FOR NAME"))
                {
                    return MessageStrings.VardbNoApiForName;
                }
                if (this.NackInfo.Equals("NO DATA FOR NAME"))
                {
                    return MessageStrings.VardbNoDataForName;
                }
                if (this.NackInfo.Equals("DATA TOO LONG"))
                {
                    return MessageStrings.VardbDataTooLong;
                }
                if (this.NackInfo.Equals("MSGDATA-FORMAT"))
                {
                    return MessageStrings.VardbMsgdataFormat;
                }
                return this.NackInfo;
            }
            return "";
        }


        public override void UnmarshalSpecificMessage(ByteBuffer builder)
        {
            Status = builder.ReadByte();
            // Any status other than 1, including 2 or unknown values, reads the code and the info.
            if (Status != 1)
            {
                NackCode = (int)builder.ReadByte();
                try
                {
                    // If the string cannot be read, the ParsingValuesException is swallowed and
                    // NackInfo keeps its earlier value, which is null for a fresh packet.
                    NackInfo = builder.ReadStringUTF();
                }
                catch (ParsingValuesException)
                {
                    //no string could be read because there wasn't any set by BB
                }
            }
            else
            {
                // Success clears the code and the info, so GetNackDescription returns an empty
                // string.
                NackCode = 0;
                NackInfo = "";
            }
        }
        protected override void GetSpecificMessageBytes(ByteBuffer builder)
        {
            builder.WriteByte((byte)Status);
            builder.WriteByte((byte)NackCode);
            builder.WriteStringUTF(NackInfo);
        }

        protected override int GetMessageDataLength() => _baseLength + NackInfo.Length;

        public override string ToString() => string.Format("{0}, BaseLength: {1}, Status: {2}, NackCode: {3}, NackInfo: {4}", base.ToString(), _baseLength, Status, NackCode, NackInfo);
    }

}
