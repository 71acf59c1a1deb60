/*
 * Holds one saved connection profile as a SQLite row. A profile has an IP address, a name, and
 * login, port and password fields for the menu, action and FTP connections, plus cached UI data.
 * Each password lives in a ...Db column and is read or written through a matching plain property.
 * That property encodes and decodes the stored text, unless the profile was built in non-profile
 * mode, where the text is kept exactly as given. CopyNotNonProfile makes an encoded-mode copy that
 * carries the stored column values across unchanged.
 */
using System.Reflection;
using SQLite;

namespace QuavaRel.DiagnosticApp.Core.ProfileManagers
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class Profile
    {
        /// <summary>
        /// When true, the password getters and setters skip encoding, so the ...Db fields hold
        /// plain text; the parameterless constructor leaves it false.
        /// </summary>
        private bool _nonProfile = false;

        public Profile()
        {
        }

        public Profile(bool nonProfile)
        {
            _nonProfile = nonProfile;
        }

        #region БД

        /// <summary>
        /// SQLite supplies the key; CopyNotNonProfile carries it over, so a copy still refers to
        /// the same row.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }


        public string Ip { get; set; }

        public string ProfileName { get; set; }



        public string MenuName { get; set; }
        public bool MenuActive { get; set; }
        public string MenuPort { get; set; }
        public string MenuPasswordDb { get; set; }

        public string ActionLogin { get; set; }
        public string ActionPasswordDb { get; set; }
        public string ActionPort { get; set; }
        public string ChartLastOpened { get; set; }
        public string VardbCachedList { get; set; }
        public string FtpLogin { get; set; }
        public string FtpPasswordDb { get; set; }
        public string FtpPort { get; set; }
        public string AdditionalInfo { get; set; }

        #endregion

        /// <summary>
        /// Holds a validation verdict; CopyNotNonProfile does not copy it, so a fresh copy starts
        /// with false.
        /// </summary>
        public bool Valid { get; set; }

        #region PasswordInfo

        /// <summary>
        /// A null column reads as an empty string; otherwise the column is returned as is in
        /// non-profile mode or passed through the decoder. Assigning runs the reverse step, so
        /// setting "" in normal mode stores the encoded form of an empty string, not null.
        /// </summary>
        public string MenuPassword
        {
            get
            {
                if (MenuPasswordDb == null)
                {
                    return string.Empty;
                }
                if (_nonProfile)
                {
                    return MenuPasswordDb;
                }
                else
                {
                    return Database.ObfuscatorUtils.DecodePasswordString(MenuPasswordDb);
                }
            }
            set
            {
                MenuPasswordDb = _nonProfile ? value : Database.ObfuscatorUtils.EncodePasswordString(value);
            }
        }

        /// <summary>
        /// Asks the helper for the length straight from the stored column in both modes, without
        /// decoding through MenuPassword; nothing stored gives 0.
        /// </summary>
        public int MenuPasswordLength
        {
            get
            {
                if (MenuPasswordDb == null)
                {
                    return 0;
                }
                return Database.ObfuscatorUtils.GetPasswordLength(MenuPasswordDb);
            }
        }

        /// <summary>
        /// Same rules as MenuPassword, applied to ActionPasswordDb.
        /// </summary>
        public string ActionPassword
        {
            get
            {
                if (ActionPasswordDb == null)
                {
                    return string.Empty;
                }
                if (_nonProfile)
                {
                    return ActionPasswordDb;
                }
                else
                {
                    return Database.ObfuscatorUtils.DecodePasswordString(ActionPasswordDb);
                }
            }
            set
            {
                ActionPasswordDb = _nonProfile ? value : Database.ObfuscatorUtils.EncodePasswordString(value);
            }
        }

        public int ActionPasswordLength
        {
            get
            {
                if (ActionPasswordDb == null)
                {
                    return 0;
                }
                return Database.ObfuscatorUtils.GetPasswordLength(ActionPasswordDb);
            }
        }

        /// <summary>
        /// Same rules as MenuPassword, applied to FtpPasswordDb.
        /// </summary>
        public string FtpPassword
        {
            get
            {
                if (FtpPasswordDb == null)
                {
                    return string.Empty;
                }
                if (_nonProfile)
                {
                    return FtpPasswordDb;
                }
                else
                {
                    return Database.ObfuscatorUtils.DecodePasswordString(FtpPasswordDb);
                }
            }
            set
            {
                FtpPasswordDb = _nonProfile ? value : Database.ObfuscatorUtils.EncodePasswordString(value);
            }
        }

        public int FtpPasswordLength
        {
            get
            {
                if (FtpPasswordDb == null)
                {
                    return 0;
                }
                return Database.ObfuscatorUtils.GetPasswordLength(FtpPasswordDb);
            }
        }



        #endregion

        /// <summary>
        /// Builds a string of length copies of the character U+001F, four by default; a length of 0
        /// or less gives an empty string.
        /// </summary>
        public static string GetFakePasswordString(int length = 4)
        {
            var output = new System.Text.StringBuilder();

            for (int i = 0; i < length; i++)
            {
                output.Append('\u001F');
            }

            return output.ToString();
        }



        /// <summary>
        /// Goes through the password setters, so in normal mode each column receives the encoded
        /// empty string rather than null.
        /// </summary>
        public void ClearPassowrds()
        {
            MenuPassword = string.Empty;
            ActionPassword = string.Empty;
            FtpPassword = string.Empty;
        }
        
        /// <summary>
        /// The copy is made with the parameterless constructor, so it is always in encoded mode;
        /// the ...Db columns are copied verbatim, neither decoded nor re-encoded, and Valid is left
        /// at false.
        /// </summary>
        public Profile CopyNotNonProfile()
        {
            return new Profile()
            {
                ActionLogin = ActionLogin,
                ActionPasswordDb = ActionPasswordDb,
                ActionPort = ActionPort,
                AdditionalInfo = AdditionalInfo,
                ChartLastOpened = ChartLastOpened,
                FtpLogin = FtpLogin,
                FtpPort = FtpPort,
                FtpPasswordDb = FtpPasswordDb,
                ID = ID,
                Ip = Ip,
                MenuActive = MenuActive,
                MenuPasswordDb = MenuPasswordDb,
                MenuName = MenuName,
                MenuPort = MenuPort,
                ProfileName = ProfileName,
                VardbCachedList = VardbCachedList
            };
        }
    }
}
