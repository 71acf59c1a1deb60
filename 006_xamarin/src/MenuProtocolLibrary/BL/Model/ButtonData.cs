using QuavaRel.MenuProtocol.BL.Protocol;
using QuavaRel.MenuProtocol.SAL;

namespace QuavaRel.MenuProtocol.BL.Model
{
    /// <summary>
    /// This class represents the single button of the menu
    /// </summary>
#pragma warning disable CA1034 // Nested types should not be visible
    public class ButtonData
    {
        /// <summary>
        /// User and Standart are the two kinds of menu button; the spelling is part of the public
        /// enum name.
        /// </summary>
        public enum ButtonType { User, Standart };

        readonly IMessageSender _messageSender;

        /// <summary>
        /// Any button whose ID is in this list is always marked disabled after Unmarshal, whatever
        /// the controller sent. IDs are compared as ushort, so entries must fit 0..65535.
        /// </summary>
        readonly int[] _serviceButtonsId = new int[]
        {
            65278,
            65279,
            65277,
            65276,
            0
        };
        /// <summary>
        /// Constructs a button of the menu.
        /// </summary>
        /// <param name="messageSender"> The lower level object that can send messages to the controller </param>
        internal ButtonData(IMessageSender messageSender)
        {
            _messageSender = messageSender;
        }

        /// <summary>
        /// The text that should be displayed inside the buttons body
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// The button's status as read from the controller.
        /// </summary>
        public bool Enabled
        {
            get;
            private set;
        }




        public bool IsNull
        {
            get;
            set;
        }

        /// <summary>
        /// ID of the button
        /// </summary>
        public ushort ID
        {
            get;
            set;
        }

        /// <summary>
        /// Hanles the button click event:
        /// Process: Send Menu Event with "Button pressed" command
        /// </summary>
        public void Button_Click()
        {
            // A click always sends the button's ID with 1 as the second argument.
            _messageSender.SendLinkOrButtonActivted(ID, 1);
        }

        internal void Unmarshal(IValueReader reader)
        {
            // Reads follow the wire order: ID, then text, then enabled flag. Reordering them would
            // misparse the message.
            ID = (ushort)reader.ReadUInt16();
            Text = reader.ReadString();
            Enabled = reader.ReadBoolean();
            for (int i = 0; i < _serviceButtonsId.Length; i++)
            {
                if (ID == (ushort)_serviceButtonsId[i])
                {
                    Enabled = false;
                    return;
                }
            }
        }
    }
}
