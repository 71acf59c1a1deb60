/*
 * Reads messages from an IValueReader on a background task and turns each into updates on the
 * shared DataModel. Start runs Run as a Task, and Run loops until Stop sets the flag. Each pass
 * reads one message-type byte, then that type's fields in a fixed order, so every field has to be
 * consumed even when it is not used. Menu messages fill one of two line arrays in turn, or a
 * freshly built single array in desktop mode, before the array is handed to the model. Protocol
 * version values from info messages feed later line parsing, and any exception is logged and
 * reported to the connection-lost handler.
 */
namespace QuavaRel.MenuProtocol.SAL
{
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using BL.Model;
    using BL.Protocol;

    /// <summary>
    /// receive answer from data source
    /// </summary>
    internal class DataListener : ProtocolConstant
    {
        /// <summary>
        /// number of buffers
        /// </summary>
        private const int BufferNumber = 2;

        /// <summary>
        /// data value reader
        /// </summary>
        private readonly IValueReader _reader;

        /// <summary>
        /// model, which contain up-to-date data
        /// </summary>
        private readonly DataModel _model;

        /// <summary>
        /// buffers for lines, to exlude impossible situation when program update data, but UI, at the same time, use them
        /// </summary>
        private readonly MenuLineData[][] _linesBuffers = new MenuLineData[BufferNumber][];

        /// <summary>
        /// switcher, to stop reciving loop
        /// </summary>
        private volatile bool _stopped = true;

        /// <summary>
        /// protocol version
        /// </summary>
        private int _protocolVersion = 1;

        /// <summary>
        /// handler to error in datasource
        /// </summary>
        private readonly IConnectionLostHandler _connectionLostHandler;

        /// <summary>
        /// sender
        /// </summary>
        private readonly IMessageSender _messageSender;

        /// <summary>
        /// temporary store for buttons, theu will be updating with time
        /// </summary>
        private ButtonData[] _buttons;

        /// <summary>
        /// current chosed bufer
        /// </summary>
        private int _currentLineBufferID;

        /// <summary>
        /// temporary store for line data
        /// </summary>
        private MenuLineData _tempLineData;

        /// <summary>
        /// listener thread
        /// </summary>
        private Task _thrd;

        /// <summary>
        /// if messages recived as desktop application
        /// </summary>
        private bool _isDesktop;

        /// <summary>
        /// init
        /// </summary>
        /// <param name="Reader">data source</param>
        /// <param name="messageSender">sender of client messages</param>
        /// <param name="model">data model</param>
        /// <param name="handler">handler of errors</param>
        /// <param name="isDesktop">recive messages as desktop application</param>
        public DataListener(IValueReader Reader, IMessageSender messageSender, DataModel model, IConnectionLostHandler handler, bool isDesktop)
        {
            // The model and sender are stored before any buffers are built, because each
            // MenuLineData and ButtonData built below receives them.
            _isDesktop = isDesktop;
            _messageSender = messageSender;
            _connectionLostHandler = handler;
            _model = model;
            _reader = Reader;
            _currentLineBufferID = 0;

            // Desktop mode builds only slot 0 here and rebuilds it for every Menu message.
            // Otherwise both slots get MaxLinesNumber line objects that are reused for the life of
            // the listener.
            if (_isDesktop)
            {
                CreateDesktopBuffer(messageSender);
            }
            else
            {
                //create buffers
                for (int i = 0; i < BufferNumber; i++)
                {
                    // Every line starts as a Null-type entry flagged IsNull, so the UI shows
                    // nothing until a Menu message fills it.
                    _linesBuffers[i] = new MenuLineData[MaxLinesNumber];

                    for (int j = 0; j < MaxLinesNumber; j++)
                    {
                        _linesBuffers[i][j] = new MenuLineData(messageSender, _model, 0, MenuLineType.Null);
                        _linesBuffers[i][j].IsNull = true;
                    }

                    _tempLineData = new MenuLineData(messageSender, _model, 0, MenuLineType.Null);
                }
            }

            //create standart button data buffer
            InitStandartButtons();

            //create buttons data buffer
            var buttons = new ButtonData[9];

            // Nine blank buttons are given to the model right away, so it has button data before
            // the first ButtonCreate message replaces them.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new ButtonData(messageSender);
            }

            //load buttons in model
            _model.UpdateDataButtons(buttons);
        }

        /// <summary>
        /// start reciving data
        /// </summary>
        public void Start()
        {
            // Stop only clears the running flag and does not wait for the earlier task to end
            // before the new one is created.
            if (!_stopped)
            {
                Stop();
            }

            _stopped = false;
            // The task is created and then started explicitly, so Run begins on the task
            // scheduler, not on the caller's thread.
            _thrd = new Task(Run);
            _thrd.Start();
        }

        /// <summary>
        /// stop reciving data
        /// </summary>
        public void Stop()
        {
            // The volatile flag is read at the top of each loop pass, so a read that is already
            // blocking finishes before Run sees the stop.
            _stopped = true;
        }

        /// <summary>
        /// main reciving loop.
        /// </summary>
        public void Run()
        {
            //listener loop
            while (!_stopped)
            {
                // Each message is handled in its own try block. A failure reports the error, and
                // the loop goes on with the next read while _stopped is false.
                try
                {
                    //get type of message
                    var type = (MessageType)_reader.ReadUInt8();

                    // The cast accepts any byte; values outside the known MessageType cases reach
                    // the default branch.
                    switch (type)
                    {
                            //message with list of lines
                        case MessageType.Menu:

                            // A new array is built for each desktop Menu message, so the array
                            // already given to the model is never written again.
                            if (_isDesktop)
                            {
                                CreateDesktopBuffer(_messageSender);
                                _currentLineBufferID = 0;
                            }

                            //get linen buffer
                            var arr = _linesBuffers[_currentLineBufferID];

                            //many lines, but only 11 will be parseing
                            for (int i = 0; i < 11; i++)
                            {
                                //read category and check for null flag
                                var category = _reader.ReadUInt16();
                                // Each line starts with a 16-bit category and a one-byte type. The
                                // loop writes arr[0] to arr[10], so MaxLinesNumber must be at
                                // least 11.
                                var itemtype = (MenuLineType)_reader.ReadUInt8();

                                // Null lines carry no more bytes, Link and Text lines carry a
                                // category body, and the four variable types carry a full value
                                // body. Any other type value reads nothing more and leaves the
                                // line unchanged.
                                switch (itemtype)
                                {
                                    case MenuLineType.Null:
                                        // Only the flag changes here, and the line keeps its
                                        // earlier fields. Readers must check IsNull before using
                                        // them.
                                        arr[i].IsNull = true;
                                        continue;

                                    case MenuLineType.Link:
                                    case MenuLineType.Text:
                                        arr[i].UpdateData(category, itemtype);
                                        // The protocol version from the latest RequestClientInfo
                                        // or HostInfo message decides how the line body is parsed;
                                        // before either arrives it is 1.
                                        arr[i].UnmarshalCategory(_reader, _protocolVersion);
                                        arr[i].IsNull = false;
                                        continue;

                                    case MenuLineType.VarRo:
                                    case MenuLineType.VarRw:
                                    case MenuLineType.LinkVarRo:
                                    case MenuLineType.LinkVarRw:
                                        arr[i].UpdateData(category, itemtype);
                                        arr[i].Unmarshal(_reader, _protocolVersion);
                                        arr[i].IsNull = false;
                                        continue;
                                }
                            }

                            if (!_isDesktop)
                            {
                                // The barrier makes the writes to the reused line objects complete
                                // before the array is published to the model for other threads.
                                Thread.MemoryBarrier();
                            }
                            //signaling about update lines
                            _model.UpdateDataAllLines(arr);

                            if (!_isDesktop)
                            {
                                // The next Menu message fills the other array: slot 0 leads to 1,
                                // and then back to 0. The array just handed over is left alone for
                                // one more message.
                                ChangeLineBufferID();
                            }
                            else
                            {
                                break;
                            }

                            break;

                        //packet with ButtonTypes, that must be
                        case MessageType.ButtonCreate:
                            // A new array is built each time, so the array the model already holds
                            // is not changed. The loop fills indexes below MaxButtonsNumber, which
                            // must not be more than 9.
                            _buttons = new ButtonData[9];

                            //fill this buttons with incoming messages
                            for (int i = 0; i < MaxButtonsNumber; i++)
                            {
                                _buttons[i] = new ButtonData(_messageSender);
                                _buttons[i].Unmarshal(_reader);
                            }

                            //signaling about update buttons
                            _model.UpdateDataButtons(_buttons);

                            break;

                        // The layout is a signed 16-bit variable id, one skipped byte, a
                        // value-type byte, the value itself, and a 64-bit modification time.
                        case MessageType.ServerUpdateVariable:
                            var varID = (short)_reader.ReadSInt16();
                            _reader.ReadUInt8();
                            var valueType = (ControllerValueType)_reader.ReadUInt8();

                            int lineNum = 0;
                            bool valueRead = false;
                            if (_model.MenuLines != null)
                            {
                                // Only the first line whose VarId matches is updated. lineNum
                                // counts every entry before it, including null entries, so it
                                // stays equal to the line's index.
                                foreach (var menuLineData in _model.MenuLines)
                                {
                                    if (menuLineData != null && menuLineData.VarId == varID)
                                    {
                                        var newV = new Value();
                                        newV.ReadValue(_reader, valueType);
                                        valueRead = true;

                                        // When SetValue returns false the value has still been
                                        // read, but no line notification is sent.
                                        if (!menuLineData.SetValue(newV))
                                        {
                                            break;
                                        }

                                        //нотификация
                                        _model.UpdateOneLine(lineNum, _model.MenuLines);
                                        break;
                                    }

                                    lineNum++;
                                }
                            }

                            // If no line matched, or there were no lines, the value is still read
                            // and discarded. This keeps the reader in step for the timestamp and
                            // the next message.
                            if (!valueRead)
                            {
                                var newV = new Value();
                                newV.ReadValue(_reader, valueType);
                            }

                            // The timestamp has to be read so that the next pass starts exactly at
                            // a message-type byte.
                            long modificationTime = _reader.ReadSInt64();
                            break;

                            //message with log
                        case MessageType.Log:

                            //logger list
                            var LoggerList = new int[9];
                            // The layout is a string, nine single bytes, then a second string, and
                            // only the second string reaches the model.
                            string msg;

                            msg = _reader.ReadString();

                            for (int i = 0; i < 9; i++)
                            {
                                // The signed cast and the +256 bring the byte back into 0..255.
                                // For example, 200 becomes -56 and then 200 again.
                                var b = (sbyte)_reader.ReadUInt8();

                                if (b < 0)
                                {
                                    LoggerList[i] = b + 256;
                                }
                                else
                                {
                                    LoggerList[i] = b;
                                }
                            }

                            _model.UpdateWithValueParsingExceptionMessage(_reader.ReadString());

                            break;

                            //message with status
                        case MessageType.Status:
                            // A 16-bit field is skipped, then the status text is stored. The text
                            // "Goodbye" also triggers connection-lost handling, after the model
                            // has been updated.
                            _reader.ReadSInt16();
                            var ToS = _reader.ReadString();
                            _model.UpdateDataStatus(ToS);

                            if (ToS == "Goodbye")
                            {
                                _connectionLostHandler.OnConnectionLost();
                            }

                            break;

                            //message with client info
                        case MessageType.RequestClientInfo:
                            // The new version applies to Menu line parsing from the next message
                            // on.
                            _protocolVersion = _reader.ReadSInt32();
                            break;

                            //message with server info
                        case MessageType.HostInfo:
                            // After the version come a string, a 32-bit integer and another
                            // string, which are read only to keep the stream aligned.
                            _protocolVersion = _reader.ReadSInt32();
                            _reader.ReadString();
                            _reader.ReadSInt32();
                            _reader.ReadString();
                            break;

                        case MessageType.Login:
                            // The login text goes to the model, and then connection-lost handling
                            // runs for every Login message, whatever the text says.
                            string loginStatus = _reader.ReadString();
                            _model.UpdateDataLoginResult(loginStatus);
                            _connectionLostHandler.OnConnectionLost();
                            break;

                        case MessageType.SetLanguage:
                            // The language codes are exactly three ASCII bytes each: first the
                            // selected code, then a one-byte count and that many codes. A count of
                            // 0 gives an empty array.
                            byte[] languageSetted = _reader.ReadBytes(3);
                            string setted = Encoding.ASCII.GetString(languageSetted);
                            int size = _reader.ReadUInt8();
                            string[] languages = new string[size];
                            for (int i = 0; i < size; i++)
                            {
                                languages[i] = GetLanguageString(_reader);
                            }

                            _model.UpdateSetLanguageResult(setted, languages);
                            break;

                        case MessageType.KeepAlive:
                            break;

                        default:
                            // The exception is caught by the general handler below, so an unknown
                            // type is logged and reported as a lost connection.
                            throw new Exception("Wrong message type " + type);
                    }
                }
                catch (IOException ex)
                {
                    // IOException and every other exception are handled in the same way.
                    OnException(ex);
                }
                catch (Exception ex)
                {
                    OnException(ex);
                }
            }
        }

        /// <summary>
        /// Reads one fixed three-byte code from _reader and decodes it as ASCII.
        /// </summary>
        private string GetLanguageString(IValueReader reader)
        {
            byte[] nameBytes = _reader.ReadBytes(3);
            return Encoding.ASCII.GetString(nameBytes);
        }

        /// <summary>
        /// Logging happens before the handler is notified, so the error is recorded even if the
        /// handler tears down the connection.
        /// </summary>
        private void OnException(Exception ex)
        {
            AppletLogWriter.Error(ex);
            _connectionLostHandler.OnConnectionLost();
        }

        /// <summary>
        /// switch to the next line buffer
        /// </summary>
        private void ChangeLineBufferID()
        {
            // The modulo wraps the index, so with BufferNumber 2 it alternates 0, 1, 0.
            _currentLineBufferID = (_currentLineBufferID + 1) % BufferNumber;
        }

        /// <summary>
        /// creates buffer when operation in desktop mode
        /// </summary>
        /// <param name="sender">sender of client messages</param>
        private void CreateDesktopBuffer(IMessageSender sender)
        {
            // Only slot 0 is used in desktop mode. New line objects are made each time, so no line
            // held by the model is reused.
            int index = 0;

            _linesBuffers[index] = new MenuLineData[MaxLinesNumber];

            for (int j = 0; j < MaxLinesNumber; j++)
            {
                _linesBuffers[index][j] = new MenuLineData(sender, _model, 0, MenuLineType.Null);
                _linesBuffers[index][j].IsNull = true;
            }
        }

        /// <summary>
        /// setting standart buttons ID and sending to model
        /// </summary>
        private void InitStandartButtons()
        {
            // Five fixed navigation buttons are built. Array index 0 to 4 pairs each protocol code
            // with its label, and the model receives them once at construction.
            var standartButtons = new ButtonData[5];

            for (int i = 0; i < standartButtons.Length; i++)
            {
                standartButtons[i] = new ButtonData(_messageSender);
            }


            standartButtons[0].ID = PageUpCode;
            standartButtons[1].ID = PreviousCode;
            standartButtons[2].ID = NextCode;
            standartButtons[3].ID = PageDownCode;
            standartButtons[4].ID = HomeCode;
            standartButtons[0].Text = "Pg Up";
            standartButtons[1].Text = "Ln Up";
            standartButtons[2].Text = "Ln Dn";
            standartButtons[3].Text = "Pg Dn";
            standartButtons[4].Text = "Home";
            _model.InitStandartButtons(standartButtons);
        }
    }
}
