/*
 * Turns device files into app objects and back. ParseVardbItems reads OS.PRP-style text into
 * FtpChartData, where each row is a comment, a 'vardb=title' entry or a '![header]' line.
 * SerializeUserItems writes user-created entries back in the same format. ParseOperationPanelFile
 * walks an operation-panel XDocument and hands each control element to GetControls, which converts
 * attributes through GetDouble and GetBool and validates them with the Check helpers. In the XML
 * path every failure goes through a Throw helper that builds a translated message and raises
 * ParsingFtpFileException. ConvertUnicodeCodes and GetParsingExceptionString are standalone text
 * helpers.
 */
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Exceptions;
using QuavaRel.DiagnosticApp.CoreShared.Translation;
using QuavaRel.DiagnosticApp.Core.Services.Ftp.Extensions;
using QuavaRel.DiagnosticApp.OperationItems;
using QuavaRel.DiagnosticApp.Core.Extenstions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuavaRel.DiagnosticApp.Core.Singletons;
using System.Text.RegularExpressions;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using System.Xml.Linq;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp
{
    public static class FtpFileParser
    {
        /// <summary>
        /// Парсит файл $OS.PRP на необходимую информацию
        /// </summary>
        /// <param name="str">Текст файла</param>
        /// <param name="userCreated">Это результат пользовательской панели?</param>
        /// <returns>Лист результатов</returns>
        public static FtpChartData ParseVardbItems(string str, bool userCreated)
        {
            // Null or empty text yields null rather than an FtpChartData with empty lists.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            List<VarDbItem> vardbItems = new List<VarDbItem>();
            List<FtpChartHeaderData> headerData = new List<FtpChartHeaderData>();

            try
            {
                // Splitting on "\r\n" as well as a lone "\r" and "\n" accepts any line-ending
                // style. RemoveEmptyEntries drops blank lines, so "a=b\r\n\r\nc=d" gives exactly
                // two rows.
                var splitedBy_br = str.Split(new string[] { _end, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string str1 in splitedBy_br)
                {
                    bool flag = false;

                    // A row whose first non-space character is '#' is a comment and is skipped.
                    // Only spaces are trimmed for this test, not tabs or a byte-order mark.
                    if (!str1.TrimStart(' ').StartsWith("#"))
                    {
                        // Scans past spaces (32) and U+FEFF (65279) to the first other character.
                        // The row is a header only if that character is '!' (33) and it is either
                        // the last character or followed by '['. For example " ![Main]" sets flag,
                        // while "!x=1" does not and is read as an entry.
                        for (int i = 0; i < str1.Length; i++)
                        {
                            char c = str1[i];
                            int num = (int)c;
                            if (num != 32 && num != 65279)
                            {
                                if (num != 33)
                                {
                                    break;
                                }

                                if (i != str1.Length - 1)
                                {
                                    if (str1[i + 1] != '[')
                                    {
                                        break;
                                    }

                                    flag = true;
                                    break;
                                }

                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            // The header text is the piece after the first '[' up to the next
                            // bracket: "![Main]" splits into "!", "Main" and "", which yields
                            // "Main".
                            string text = str1.Split(new char[]
                            {
                            '[',
                            ']'
                            })[1];
                            // RowBefore counts the entries parsed so far. For the rows "a=1",
                            // "![H]", "b=2" the header gets RowBefore 1, placing it just before
                            // Items[1].
                            headerData.Add(new FtpChartHeaderData { RowBefore = vardbItems.Count, Text = text });
                        }
                        else
                        {
                            // An entry must split into exactly two parts: "V1=Speed" gives VarDb
                            // "V1" and Title "Speed". The rows "a=b=c", "abc" and a row of only
                            // spaces all throw here.
                            string[] array = str1.Split('=');
                            if (array.Length != 2)
                            {
                                throw new ArgumentException();
                            }

                            vardbItems.Add(new VarDbItem { Title = array[1], UserCreated = userCreated, VarDb = array[0] });
                        }
                    }
                }
            }
            catch (ArgumentException innerException)
            {
                // Only ArgumentException is converted, so a malformed row reaches callers as
                // ParsingFtpFileException with the same message.
                throw new ParsingFtpFileException(innerException.Message);
            }

            return new FtpChartData { HeaderDataList = headerData, Items = vardbItems };
        }

        /// <summary>
        /// Перевести тип панелки из строки в FixedPanelType.
        /// </summary>
        /// <param name="type">Тип панелки в строке.</param>
        /// <returns>Тип панелки в FixedPanelType</returns>
        public static FixedPanelType GetFixedPanelType(string type)
        {
            // Only "1" and "2" map to panel types. Null, "0" and any other text give None.
            if (type == null)
            {
                return FixedPanelType.None;
            }

            switch (type)
            {
                case "0":
                    return FixedPanelType.None;
                case "1":
                    return FixedPanelType.WindTurbine;
                case "2":
                    return FixedPanelType.ParkControl;
                default:
                    return FixedPanelType.None;
            }
        }

        /// <summary>
        /// Парсит файл $OPERATION_PANEL.xml на необходимую информацию
        /// </summary>
        /// <param name="document">XDocument содержащий в себе необходимые данные. На данный момент в себе не обрабатывает прогресс бары.</param>
        /// <returns>Представление ответа сервера</returns>
        public static OperationPanelXmlResult ParseOperationPanelFile(XDocument document)
        {
            HeaderItem headerItem = new HeaderItem();
            LayoutItem layoutItem = new LayoutItem();

            //Корневой элемент для удобства.
            XElement rootNode = document.Root;

            //Секция с данными о файле
            XElement header = GetNodeElement(rootNode, "header", true);

            // The file and info nodes are optional, and their header fields stay unset when either
            // is absent. The header and layout nodes are required and throw when missing.
            XElement fileNode = GetNodeElement(header, "file", false);
            XElement infoNode = GetNodeElement(header, "info", false);

            #region Обработка Header
            if (fileNode != null)
            {
                headerItem.Version = fileNode.GetAttributeValue("version");
                headerItem.TypeOfFixedPanel = GetFixedPanelType(fileNode.GetAttributeValue("type"));
                headerItem.Description = fileNode.GetAttributeValue("descrioption");
            }

            if (infoNode != null)
            {
                headerItem.Date = infoNode.GetAttributeValue("date");
                headerItem.Crc = infoNode.GetAttributeValue("crc");
            }
            #endregion

            //Секция с данными о лаяуте.
            XElement layoutNode = GetNodeElement(rootNode, "layout", true);

            // fixed_panel is optional and user_panel is required. Without fixed_panel,
            // FixedPanel.ControlItems stays null.
            XElement fixedPanelElement = GetNodeElement(layoutNode, "fixed_panel", false);
            XElement userPanelElement = GetNodeElement(layoutNode, "user_panel", true);

            ControlItem[] fixedPanelControlItems = null;

            #region Обработка FixedPanel
            if (fixedPanelElement != null)
            {
                // Fixed-panel controls at any depth are parsed in header mode, where type is
                // ignored and id and vardb are required.
                fixedPanelControlItems = GetControls(fixedPanelElement.Descendants("control"), true);
            }
            #endregion

            #region Обработка UserPanel
            //Обработка через групировку.
            var lists = userPanelElement.Descendants("section").Select(section => new
            {
                Name = section.GetAttributeValue("name"),
                Children = section.Descendants("control")
            });

            //Лист секций.
            List<SectionItem> sectionItems = new List<SectionItem>();

            // Descendants collects sections at any depth, and more than MaxAllowedSections (10) is
            // rejected before any section is parsed. The query is lazy, so Count() and the loop
            // below each walk the XML.
            if (lists.Count() > MaxAllowedSections)
            {
                ThrowTooManySections();
            }

            foreach (var section in lists)
            {
                // Controls are validated before the section name. A section that lacks a name and
                // also holds a faulty control therefore reports the control error.
                var currentSection = GetControls(section.Children, false);

                if (section.Name == null)
                {
                    ThrowMissingAttributeException("name");
                }

                sectionItems.Add(new SectionItem { ControlItems = currentSection, Name = section.Name });

                // The control limit is checked after parsing. A section with 25 valid controls
                // fails here with its name, while a section with a faulty control has already
                // failed in GetControls.
                if (currentSection.Count() > MaxAllowedControls)
                {
                    ThrowTooManyControls(section.Name);
                }
            }

            var userItems = new UserSectionsItem();
            userItems.SectionItems = sectionItems.ToArray();
            #endregion

            var fixedPanel = new FixedPanelItem();
            fixedPanel.ControlItems = fixedPanelControlItems;

            layoutItem.FixedPanel = fixedPanel;
            layoutItem.UserItems = userItems;

            return new OperationPanelXmlResult(headerItem, layoutItem);
        }

        /// <summary>
        /// Получить контроллы из IEnumerable<XElement>
        /// </summary>
        /// <param name="elements">Элементы</param>
        /// <param name="header">true - header, false = body</param>
        /// <exception cref="ParsingFtpFileException"></exception>
        public static ControlItem[] GetControls(IEnumerable<XElement> elements, bool header)
        {
            List<ControlItem> resultItems = new List<ControlItem>();

            foreach (var control in elements)
            {
                // A unit of "none" in any letter case and with any spaces, such as " None ",
                // becomes an empty string. Other units pass through unchanged, and a missing unit
                // stays null.
                string unit = control.GetAttributeValue("unit");
                if (unit != null && unit.ToLower().Replace(" ", string.Empty) == "none")
                {
                    unit = string.Empty;
                }

                // Every numeric and boolean attribute is converted here, before any mode-specific
                // check. A malformed maxValue therefore throws even for a header control or one
                // lacking a label.
                ControlItem item = new ControlItem
                {
                    Id = control.GetAttributeValue("id"),
                    Label = control.GetAttributeValue("label"),
                    Unit = unit,
                    Vardb = control.GetAttributeValue("vardb"),
                    MaxValue = GetDouble(control.GetAttributeValue("maxValue")),
                    MaxValueVardb = control.GetAttributeValue("maxValueVardb"),
                    MinValue = GetDouble(control.GetAttributeValue("minValue")),
                    MinValueVardb = control.GetAttributeValue("minValueVardb"),
                    RedZone = GetDouble(control.GetAttributeValue("redZone")),
                    RedZoneVardb = control.GetAttributeValue("redZoneVardb"),
                    ValueAngle = GetDouble(control.GetAttributeValue("valueAngle")),
                    Primary = GetBool(control.GetAttributeValue("primaryControl")),
                    NewBlock = GetBool(control.GetAttributeValue("newBlock")),
                };

                string type = control.GetAttributeValue("type");
                // Body controls are checked in order: a missing type, then a missing label or
                // vardb, then an unknown type value.
                if (!header)
                {
                    if (type == null)
                    {
                        ThrowTypeException();
                    }

                    CheckBaseBodyProp(item);

                    switch (type)
                    {
                        case "text":
                            item.TypeOfControl = ControlItem.ControlType.Text;
                            break;
                        case "textValueBox":
                            item.TypeOfControl = ControlItem.ControlType.TextValueBox;
                            break;
                        // The three gauge kinds run CheckGaugeProp. Text and textValueBox need no
                        // range.
                        case "linearGauge":

                            CheckGaugeProp(item);

                            item.TypeOfControl = ControlItem.ControlType.LinearGauge;
                            break;
                        case "linearGaugeVertical":

                            if (!header)
                            {
                                CheckGaugeProp(item);
                            }
                            item.TypeOfControl = ControlItem.ControlType.LinearGaugeVertical;
                            break;
                        case "circularGauge":

                            item.TypeOfControl = ControlItem.ControlType.CircularGauge;

                            if (!header)
                            {
                                CheckGaugeProp(item);
                            }
                            break;
                        default:
                            // An unrecognised type value, such as "pieChart", throws with "type"
                            // as the attribute name.
                            ThrowAtributeValueParsingException("type");
                            break;
                    }
                }
                else
                {
                    // Header mode skips the type entirely and requires id and vardb instead of
                    // label.
                    CheckBaseHeaderProp(item);
                }

                resultItems.Add(item);
            }

            return resultItems.ToArray();
        }

        /// <summary>
        /// Серилизация овьектов пользователя.
        /// <para>Отображение в формат OS.PRP</para>
        /// </summary>
        /// <param name="items">Контроллы.</param>
        /// <returns>Строка в формате OS.PRP</returns>
        public static string SerializeUserItems(List<VarDbItem> items)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var item in items)
            {
                // Only UserCreated items are written, each as VarDb, '=', Title and "\r\n", so
                // entries that came from the device file are left out. ParseVardbItems reads the
                // output back as long as neither part contains '=' or a line break.
                if (item.UserCreated)
                {
                    builder.Append(item.VarDb).Append(_eqal).Append(item.Title).Append(_end);
                }
            }

            return builder.ToString();
        }

        public static void Clear()
        {

        }

        //Если с попытка парсинга была безуспешна: вернуть текст ошибки.
        public static string GetParsingExceptionString(string fileAlias, string exception)
        {
            // fileAlias must not be null because it is lowercased. Alias "Chart" with exception
            // "X" gives "Cannot parse chart. Please correct the file. X.".
            return "Cannot parse " + fileAlias.ToLower() + ". Please correct the file. " + exception + ".";
        }

        /// <summary>
        /// #u%04X to System.Text.Encoding.Unicode
        /// </summary>
        public static string ConvertUnicodeCodes(string text)
        {
            return _regex.Replace(text, new MatchEvaluator((Match match) =>
            {
                return Encoding.Unicode.GetString(new byte[]
                {
                    byte.Parse(match.Groups["hbyte"].Value, System.Globalization.NumberStyles.HexNumber),
                    byte.Parse(match.Groups["lbyte"].Value, System.Globalization.NumberStyles.HexNumber)
                });
            }));
        }

        //XNode в XElement
        private static XElement GetNodeElement(XElement root, string name, bool required)
        {
            // Element looks only at direct children, so a required node nested deeper is reported
            // as missing.
            XElement result = root.Element(name);

            if (required && result == null)
            {
                ThrowMissingNodeException(name);
            }

            return result;
        }

        //Атрибуто за недостаток в Body
        private static void CheckBaseBodyProp(ControlItem item)
        {
            if (item.Label == null)
            {
                ThrowMissingAttributeException("label");
            }

            if (item.Vardb == null)
            {
                ThrowMissingAttributeException("vardb");
            }
        }

        //Атрибуто за недостаток в Header
        private static void CheckBaseHeaderProp(ControlItem item)
        {
            if (item.Id == null)
            {
                ThrowMissingAttributeException("id");
            }

            if (item.Vardb == null)
            {
                ThrowMissingAttributeException("vardb");
            }
        }

        private static void CheckGaugeProp(ControlItem item)
        {
            if (item.MaxValue == null)
            {
                ThrowMissingAttributeException("maxValue");
            }

            if (item.MinValue == null)
            {
                ThrowMissingAttributeException("minValue");
            }

            // Both bounds are non-null at this point. Equal bounds pass; only a minimum above the
            // maximum fails, and the error names the control's vardb or an empty string.
            if (item.MinValue > item.MaxValue)
            {
                ThrowMinMaxException(item.Vardb ?? string.Empty);
            }
        }

        //Ошибка с недостаткам аттрибута типа контроллов.
        private static void ThrowTypeException()
        {
            var exc = CommonSingleton.Instance.CommonInterface.Translate("TypeAttributeMissing");

            throw new ParsingFtpFileException(exc);
        }

        //Ошибка с недостаткам нужных нод.
        private static void ThrowMissingNodeException(string node)
        {
            StringBuilder builder = new StringBuilder();
            // The message joins, with spaces, the translated "Node" word, the node name and the
            // translated "Missing" word passed through FirstToLower. The attribute and value
            // helpers below follow the same pattern.
            builder.Append(CommonSingleton.Instance.CommonInterface.Translate("Node"))
                .Append(" ")
                .Append(node)
                .Append(" ")
                .Append(CommonSingleton.Instance.CommonInterface.Translate("Missing").FirstToLower());

            throw new ParsingFtpFileException(builder.ToString());
        }

        //Ошибка с нудными атребутами.
        private static void ThrowMissingAttributeException(string attr)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(CommonSingleton.Instance.CommonInterface.Translate("Attribute"))
                .Append(" ")
                .Append(attr)
                .Append(" ")
                .Append(CommonSingleton.Instance.CommonInterface.Translate("Missing").FirstToLower());
            throw new ParsingFtpFileException(builder.ToString());
        }

        //Ошибка с нарушением формата у аттрибутов.
        private static void ThrowAtributeValueParsingException(string value)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(CommonSingleton.Instance.CommonInterface.Translate("AttributeWithValue"))
                .Append(" : ")
                .Append(value)
                .Append(" ")
                .Append(CommonSingleton.Instance.CommonInterface.Translate("ParsingException").FirstToLower());
            throw new ParsingFtpFileException(builder.ToString());
        }

        //Ошибка с минимум и максимумом.
        private static void ThrowMinMaxException(string vardb)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(CommonSingleton.Instance.CommonInterface.Translate("GaugeWithVardb"))
                .Append(" ")
                .Append(vardb)
                .Append(" : Min > Max");

            throw new ParsingFtpFileException(builder.ToString());
        }

        //Слишком много секций.
        private static void ThrowTooManySections()
        {
            // The limit value itself is appended, giving a message ending in " = 10.".
            throw new ParsingFtpFileException(CommonSingleton.Instance.CommonInterface.Translate("TooManySectionsMaxAllowed")
                + " = " + MaxAllowedSections + ".");
        }

        //Слишком много контроллов в секции.
        private static void ThrowTooManyControls(string sectionName)
        {
            throw new ParsingFtpFileException(CommonSingleton.Instance.CommonInterface.Translate("TooManyControlsInSection")
                + " \"" + sectionName + "\". "
                + CommonSingleton.Instance.CommonInterface.Translate("MaxAllowed")
                + " = " + MaxAllowedControls + ".");
        }

        //Метод для получения double из формата
        //15.3
        //15,3
        //С учетом культуры.
        private static double? GetDouble(string str)
        {
            double d;

            if (str != null)
            {
                // A comma anywhere selects de-DE, where the comma is the decimal separator;
                // otherwise the invariant culture with '.' is used. "15,3" and "15.3" both give
                // 15.3, but "1,234.5" fails because these styles do not allow the '.' group
                // separator.
                var culture = str.Contains(",") ? System.Globalization.CultureInfo.GetCultureInfo("de-DE") : System.Globalization.CultureInfo.InvariantCulture;

                if (!double.TryParse(str,
                    System.Globalization.NumberStyles.Float |
                    //Зиаменатель число , знак разделения.
                    System.Globalization.NumberStyles.AllowDecimalPoint
                    ,
                    culture,
                    out d))
                {
                    // A value that fails to parse throws, so d is returned only after a successful
                    // parse. A missing attribute yields null instead.
                    ThrowAtributeValueParsingException(str);
                }
            }
            else
            {
                return null;
            }

            return d;
        }

        //Парсим true/false
        private static bool GetBool(string str)
        {
            bool b = false;

            if (str != null)
            {
                // bool.TryParse accepts "true" or "false" in any case with surrounding white
                // space. A missing attribute gives false, and any other text throws.
                if (!bool.TryParse(str, out b))
                {
                    ThrowAtributeValueParsingException(str);
                }
            }

            return b;
        }

        /// <summary>
        /// These limits are enforced in ParseOperationPanelFile and quoted in its error messages:
        /// the number of sections per user panel and of controls per section.
        /// </summary>
        private static int MaxAllowedSections = 10;
        private static int MaxAllowedControls = 24;

        private static string _eqal = "=";
        /// <summary>
        /// This value serves both as a row separator when parsing and as the terminator of each
        /// serialized entry.
        /// </summary>
        private static string _end = "\r\n";

        private static readonly Regex _regex = new Regex(@"(?<!\\)\\u(?<lbyte>[\dabcdef]{2,2})(?<hbyte>[\dabcdef]{2,2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
