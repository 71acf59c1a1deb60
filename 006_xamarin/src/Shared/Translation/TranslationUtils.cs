using System;
using System.Globalization;
using System.IO;

using QuavaRel.DiagnosticApp.Core.Extenstions;

namespace QuavaRel.DiagnosticApp.CoreShared.Translation
{
    /// <summary>
    /// Translation utils.
    /// </summary>
	public static class TranslationUtils
	{
        /// <summary>
        /// Gets the language filename.
        /// </summary>
        /// <returns>The language filename.</returns>
		/// <param name="objectFilename">Object filename.</param>
		/// <param name="targetCulture">Target culture.</param>
		/// <param name="osPRP">If set to <c>true</c> the OS PRP file naming is used.</param>
        /// <param name="includeOriginal">If set to <c>true</c> include original.</param>
		public static string GetLanguageFilename(string objectFilename, CultureInfo targetCulture, bool osPRP, bool includeOriginal = false)
		{
			// Both checks run before the native shortcut, so a null culture throws even for native
			// files.
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}
			if (String.IsNullOrEmpty(objectFilename))
			{
				throw new ArgumentNullException("Object file name is null or empty.");
			}
			// The native culture (en-US) keeps the original name unless includeOriginal forces a
			// suffix.
			if (!includeOriginal && IsNativeLanguage(targetCulture))
			{
				return objectFilename;
			}
			// The OS PRP form uses the first two letters of the culture name. "/Log/OS.PRP" with
			// zh-CN gives "/Log/OS_zh.PRP". A culture with an empty name makes Substring throw.
			if (osPRP)
			{
				return Path.GetDirectoryName(objectFilename)
						   + Path.DirectorySeparatorChar
						   + Path.GetFileNameWithoutExtension(objectFilename)
						   + "_"
						   + targetCulture.Name.Substring(0, 2)
						   + Path.GetExtension(objectFilename);
			}
			// "/Mobile/Layout.xml" with zh-CN gives "/Mobile/Layout_lang_zh_CN.xml".
			return Path.GetDirectoryName(objectFilename)
						 + Path.DirectorySeparatorChar
						 + Path.GetFileNameWithoutExtension(objectFilename)
						 + String.Format("_lang_{0}", targetCulture.Name.Replace("-", "_"))
						 + Path.GetExtension(objectFilename);
		}

        /// <summary>
        /// Determines whether this instance is native language the specified targetCulture.
        /// </summary>
        /// <returns><c>true</c> if this instance is native language the specified targetCulture; otherwise, <c>false</c>.</returns>
        /// <param name="targetCulture">Target culture.</param>
        public static bool IsNativeLanguage(CultureInfo targetCulture)
        {
            if (targetCulture == null)
            {
                throw new ArgumentNullException("Target Culture is null.");
            }

            // CultureInfo.Equals compares the cultures rather than the references, so a new en-US
            // instance also counts as native.
            return targetCulture.Equals(Defines.CultureInfo);
        }

        /// <summary>
        /// The available cultures.
        /// </summary>
		public static readonly CultureInfo[] AvailableCultures =
            {
                Defines.CultureInfo, 
                Defines.CultureInfoChinese
            };
	}
}
