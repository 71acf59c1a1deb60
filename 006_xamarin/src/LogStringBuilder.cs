/*
 * Builds one-line log texts by putting a fixed label in front of caller-supplied text. Each public
 * method seeds a StringBuilder with its own label constant and appends its argument once, so the
 * result is always the label followed by the argument. StringBuilder.Append ignores a null string,
 * so a null argument leaves only the label, e.g. BytesSended(null) gives "Bytes sended : ".
 */
using System.Text;

namespace QuavaRel.ActionProtocol.Loger
{
    internal static class LogStringBuilder
    {
        private const string NewRequestString = "New request of type : ";

        private const string StrangeResponseMessagePacketString = "Strange response message : ";

        private const string BytesSendedString = "Bytes sended : ";

        private const string BytesReceivedString = "Bytes received : ";

        private const string MessageSubmittedToWriterString = "Message submitted to writer: ";

        private const string MessageSubmittedToPublisherString = "Message submitted to publisher: ";

        private const string BytesSkippedString = "Bytes skipped in message : ";

        public static string NewRequest(string typeOfRequest)
        {
            var sb = new StringBuilder(NewRequestString).Append(typeOfRequest);
            return sb.ToString();
        }

        public static string BytesSended(string bytes)
        {
            var sb = new StringBuilder(BytesSendedString).Append(bytes);
            return sb.ToString();
        }

        public static string BytesReceived(string bytes)
        {
            var sb = new StringBuilder(BytesReceivedString).Append(bytes);
            return sb.ToString();
        }

        public static string MessageSubmittedToWriter(string message)
        {
            var sb = new StringBuilder(MessageSubmittedToWriterString).Append(message);
            return sb.ToString();
        }

        public static string MessageSubmittedToPublisher(string message)
        {
            var sb = new StringBuilder(MessageSubmittedToPublisherString).Append(message);
            return sb.ToString();
        }

        public static string BytesSkipped(string message)
        {
            var sb = new StringBuilder(BytesSkippedString).Append(message);
            return sb.ToString();
        }

        /// <summary>
        /// Appends the label, the literal "Request:", the request text, "Message : " and the packet
        /// text in that order, with nothing between the request and "Message : ", so request "R1"
        /// and packet "P" give "Strange response message : Request:R1Message : P".
        /// </summary>
        public static string StrangeResponseMessagePacket(string request, string messagePacket)
        {
            var sb =
                new StringBuilder(StrangeResponseMessagePacketString).Append("Request:").Append(request).Append
                    ("Message : ")
                    .Append(messagePacket);
            return sb.ToString();
        }
    }
}
