/*
 * Carries the ModelEventType of a DataModel change and the payload that kind of event needs. Each
 * constructor fills only its own members; the rest stay null or 0.
 */
using QuavaRel.MenuProtocol.BL.Model;

namespace QuavaRel.MenuProtocol.EventArgs
{
    public class AppDataEventArgs : System.EventArgs
    {
        //Parameterless ( for nearly all messages )
        public AppDataEventArgs(ModelEventType en)
        {
            EventType = en;
        }

        /// <summary>
        /// Used for RefreshOneLine, where Message holds the new string value of the line at
        /// lineIndex.
        /// </summary>
        public AppDataEventArgs(ModelEventType en, int lineIndex, string newStringValue, MenuLineData[] lines)
        {
            Message = newStringValue;
            LineToUpdateIndex = lineIndex;
            Lines = lines;

            EventType = en;
        }

        public AppDataEventArgs(ModelEventType eventType, string message)
        {
            EventType = eventType;
            Message = message;
        }

        public AppDataEventArgs(ModelEventType eventType, MenuLineData[] lines)
        {
            EventType = eventType;
            Lines = lines;
        }

        public AppDataEventArgs(ModelEventType eventType, System.EventArgs innerEventArgs)
        {
            EventType = eventType;
            InnerEventArgs = innerEventArgs;
        }

        public System.EventArgs InnerEventArgs { get; private set; }

        public ModelEventType EventType { get; private set; }
        /// <summary>
        /// Stays 0 when not set, which is also a valid index, so read it only for RefreshOneLine.
        /// </summary>
        public int LineToUpdateIndex { get; private set; }
        public string Message { get; private set; }
        public MenuLineData[] Lines { get; private set; }
    }

}
