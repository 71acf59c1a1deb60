using QuavaRel.StandardLib.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

using QuavaRel.StandardLib.Common;

namespace QuavaRel.StandardLib.Utils
{
	/// <summary>
	/// Utilities for supporting localizations features.
	/// </summary>
	public class LocalizationUtils
	{

		/// <summary>
		/// Translation manager name
		/// </summary>
		public const string TRANSLATION_MANAGER = "TranslationManager.exe";

		/// <summary>
		/// Map xml attribute reference.
		/// </summary>
		public const string LANG_ID = "lang_id";

		/// <summary>
		/// translated data xml tag pair.
		/// </summary>
		public const string PAIR = "pair";

		/// <summary>
		/// Xml root tag.
		/// </summary>
		public const string ROOT = "root";

		/// <summary>
		///  trl file extension.
		/// </summary>
		public const string EXT_TRL = "trl";


		/// <summary>
		///  Layout file name.
		/// </summary>
		public const string LAYOUT_FILE = "Layout";

		/// <summary>
		///  Xml translation is mandatory attribute name.
		/// </summary>
		public const string XML_MANDATORY = "mandatory";

		/// <summary>
		/// Additional rules specific for HTML localization.
		/// </summary>
		public static LocalizationRule[] HtmlTranslationRules = new LocalizationRule[] {
			new LocalizationRule("//caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//caption_1",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//caption_2",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//caption_3",LocalizationRule.LocalizedDataType.NodeValue,true)
		};

		/// <summary>
		/// Rules which is specific for layout file.
		/// </summary>
		public static LocalizationRule[] LayoutTranslationRules = new LocalizationRule[] {
			new LocalizationRule("//section",LocalizationRule.LocalizedDataType.Attribute,"name",true),
			new LocalizationRule("//control",LocalizationRule.LocalizedDataType.Attribute,"label",true)
		};

		/// <summary>
		///  Rules which is specific for object files.
		/// </summary>
		public static LocalizationRule[] ObjectTranslationRules = new LocalizationRule[] {

			#region Basic Information

			new LocalizationRule("information/name",LocalizationRule.LocalizedDataType.NodeValue,true),

			#endregion

			#region Variable Configuration

			#region Local Variables

			new LocalizationRule("variable_configuration/local_variables/descendant::node()[name()=\"local_variable\"]/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/local_variables/descendant::node()[name()=\"local_variable\"]/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/local_variables/descendant::node()[name()=\"local_variable\"]/prp_description_text/aliasprp_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/local_variables/descendant::node()[name()=\"local_variable\"]/prp_description_text/datalogger_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/local_variables/group",
														 LocalizationRule.LocalizedDataType.Attribute,"name",true),

			#endregion

			#region Parameters

			new LocalizationRule("variable_configuration/parameters/descendant::node()[name()=\"parameter\"]/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/parameters/descendant::node()[name()=\"parameter\"]/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/parameters/descendant::node()[name()=\"parameter\"]/prp_description_text/aliasprp_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/parameters/descendant::node()[name()=\"parameter\"]/prp_description_text/datalogger_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/parameters/group",
														 LocalizationRule.LocalizedDataType.Attribute,"name",true),

			#endregion

			#region Backups

			new LocalizationRule("variable_configuration/backups/descendant::node()[name()=\"backup\"]/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/backups/descendant::node()[name()=\"backup\"]/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/backups/descendant::node()[name()=\"backup\"]/prp_description_text/aliasprp_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/backups/descendant::node()[name()=\"backup\"]/prp_description_text/datalogger_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/backups/group",
														 LocalizationRule.LocalizedDataType.Attribute,"name",true),

			#endregion

			#region Aliases

			new LocalizationRule("variable_configuration/aliases/descendant::node()[name()=\"alias\"]/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("variable_configuration/aliases/group",
														 LocalizationRule.LocalizedDataType.Attribute,"name",true),

			#endregion

			#region I/O Variables

			new LocalizationRule("variable_configuration/io_variables/io_variable/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/io_variables/io_variable/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/io_variables/io_variable/prp_description_text/aliasprp_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/io_variables/io_variable/prp_description_text/datalogger_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("variable_configuration/io_variables/com_port_configuration/io_variable/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/io_variables/com_port_configuration/io_variable/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/io_variables/com_port_configuration/io_variable/prp_description_text/aliasprp_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("variable_configuration/io_variables/com_port_configuration/io_variable/prp_description_text/datalogger_channel_descr",
														 LocalizationRule.LocalizedDataType.NodeValue,true),
			#endregion

			#region Input Variables

			new LocalizationRule("variable_configuration/inputs/input/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/inputs/input/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/inputs/subscription_group/parameter/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/inputs/subscription_group/parameter/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			#endregion

			#region Output Variables

			new LocalizationRule("variable_configuration/outputs/output/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			new LocalizationRule("variable_configuration/outputs/output/value_description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),
			#endregion

			#region Summations

			// Energy Summation
			new LocalizationRule("variable_configuration/energy_summations/energy_summation/description",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			// Service Summation
			new LocalizationRule("variable_configuration/service_summations/service_summation/description",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			// Simple Summation
			new LocalizationRule("variable_configuration/simple_summations/simple_summation/description",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			// Statistic Summation
			new LocalizationRule("variable_configuration/statistic_summations/statistic_summation/description",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			#endregion

			#endregion

			#region Status Code Configuration

			new LocalizationRule("status_code_configuration/status_code/name",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("status_code_configuration/status_code/source",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("status_code_configuration/status_code/reason",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("status_code_configuration/status_code/remarks",
														 LocalizationRule.LocalizedDataType.NodeValue,true),

			#endregion


			#region Local Function Codes

			new LocalizationRule("button_configuration/group/button/caption",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("button_configuration/group/button/description",
			LocalizationRule.LocalizedDataType.NodeValue,true),

			new LocalizationRule("button_configuration/group",
								 LocalizationRule.LocalizedDataType.Attribute,"name",true),
			#endregion

			#region Constants

			new LocalizationRule("constant_configuration/constant/description",
														 LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("constant_configuration/constant/consequence",
														 LocalizationRule.LocalizedDataType.NodeValue,false),

			#endregion

			#region Menu configuration

			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"line\"]/caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"line\"]/description",LocalizationRule.LocalizedDataType.NodeValue,true),

			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"line_option\"]/caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"line_option\"]/description",LocalizationRule.LocalizedDataType.NodeValue,true),

			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"category\"]/caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			 new LocalizationRule("menu_configuration/descendant::node()[name()=\"category\"]/description",LocalizationRule.LocalizedDataType.NodeValue,true),
			#endregion

			#region Testing Configuration

			 #region Internal Testing

			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/name",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/description",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/preconditions",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/expected_result",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/result",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/remarks",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/corrections",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/internal_test_cases/descendant::node()[name()=\"group\"]",
								  LocalizationRule.LocalizedDataType.Attribute,"name",true),
	   #endregion

			 #region Commission Test Cases

			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/name",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/description",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/preconditions",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/expected_result",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/result",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/remarks",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/corrections",LocalizationRule.LocalizedDataType.NodeValue,false),
			 new LocalizationRule("testing_configuration/commission_test_cases/descendant::node()[name()=\"group\"]",
								  LocalizationRule.LocalizedDataType.Attribute,"name",true),
	   #endregion

			#endregion

			#region Controller Driver

			 new LocalizationRule("parameters_configurations/parameters_configuration/name",LocalizationRule.LocalizedDataType.NodeValue,true),

			#endregion

			new AdditionalObjectConstantLocalizationRule()
		};

		/// <summary>
		///  Rule specific for project files.
		/// </summary>
		public static LocalizationRule[] ProjectTranslationRules = new LocalizationRule[] {

			#region Testing Configuration

			#region Internal Testing

			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/name",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/description",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/preconditions",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/expected_result",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/result",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/remarks",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"test_case\"]/corrections",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/internal_test_cases/descendant::node()[name()=\"group\"]",
			                     LocalizationRule.LocalizedDataType.Attribute,"name",true),
			#endregion

			#region Commission Test Cases

			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/name",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/description",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/preconditions",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/expected_result",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/result",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/remarks",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"test_case\"]/corrections",LocalizationRule.LocalizedDataType.NodeValue,false),
			new LocalizationRule("//testing_configuration/commission_test_cases/descendant::node()[name()=\"group\"]",
			                     LocalizationRule.LocalizedDataType.Attribute,"name",true),
			#endregion

			#endregion

			new LocalizationRule("//cp_names/cp1_name",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//cp_names/cp2_name",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//cp_names/cp3_name",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//model_name",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//compilation/app_caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//availability_groups/availability_group/group_description",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//availability_groups/availability_group/group_comment",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//compilation/app_caption",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//controller_collection/controller/io_channels/io_channel",LocalizationRule.LocalizedDataType.NodeValue,true),
			new LocalizationRule("//parameters_configurations/parameters_configuration/name",LocalizationRule.LocalizedDataType.NodeValue,true),
		};

		
		/// <summary>
		/// Starts the Translation Manager.
		/// </summary>
		public static void StartTranslationManager(string translationManagerFilename,string inputFilename,string selectedCultureName)
		{
			// If the Translation Manager executable is missing, nothing is started and no error is
			// raised.
			if (File.Exists(translationManagerFilename))
			{
				Process p = new Process();
				string argument = string.Empty;

				// When the input file does not exist, no arguments at all are passed, so the
				// language and mode are dropped too.
				if (File.Exists(inputFilename))
				{
					// Embedded quotes are backslash-escaped so a path containing quotes stays a
					// single quoted argument.
					argument += string.Format(" -input=\"{0}\"",inputFilename.Replace("\"", "\\\""));
					if (selectedCultureName != null)
					{
						argument += string.Format(" -lang=\"{0}\"",selectedCultureName.Replace("\"", "\\\""));
					}

					argument += string.Format(" -mode=\"{0}\"", "pep");
				}

				p.StartInfo.Arguments = argument;
				p.StartInfo.FileName = translationManagerFilename;
				p.Start();
			}
		}

		/// <summary>
		/// Returns all the nodes in the given root node with translations.
		/// </summary>
		/// <param name="root">The root node..</param>
		/// <returns>All the nodes in the given root.</returns>
		public static XElement[] GetNodesWithValueGuid(
			XElement root)
		{
			List<XElement> items = new List<XElement>();
			foreach (LocalizationRule rule in GetRulesForTranslation(root))
			{
				foreach (XElement e in rule.GetNodes(root))
				{
					// Only elements that carry a lang_id with a node-value entry are collected.
					// Attribute-only entries are not enough.
					if (GetLangGuidValueRule(e) != null &&
						GetLangIdAttributeValue(e) != null)
					{
						items.Add(e);
					}
				}
			}

			return items.ToArray();
		}

		/// <summary>
		/// This is created once when the type is initialized and is shared by every IsChinese call.
		/// </summary>
		private static CultureInfo _chinese = new CultureInfo("zh-CN");

		/// <summary>
		///  Returns true if the select culture is chinese other wise false.
		/// </summary>
		public static bool IsChinese(CultureInfo targetCulture)
		{
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}

			// CultureInfo.Equals matches on culture name and comparison info. So only zh-CN counts
			// here, not zh-TW or the neutral "zh".
			return targetCulture.Equals(_chinese);
		}

		/// <summary>
		///  Returns true if the selected culture is same as native culture other wise false.
		/// </summary>
		public static bool IsNativeLanguage(CultureInfo targetCulture)
		{
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}

			return targetCulture.Equals(Defines.CultureInfo);
		}

		/// <summary>
		/// Translates the root node to accomondate the new translation in  the given translation file element
		/// </summary>
		/// <param name="fileElement">Root node that should be translated.</param>
		/// <param name="translationFile">The translation file that contains the new translations.</param>
		public static void TranslateFile(XElement fileElement, XElement translationFile)
		{
			XElement[] pairs = translationFile.Elements(PAIR).ToArray();
			LocalizationRule[] rules = GetRulesForTranslation(fileElement);
			List<LocalizationItem> found = new List<LocalizationItem>();
			foreach (LocalizationRule rule in rules)
			{
				rule.GetValuesPairs(fileElement, found, rule, true);
			}

			foreach (LocalizationItem item in found)
			{
				// The first pair with a matching lang_id wins. Without a match, the element keeps
				// its current text or attribute.
				string translation = FindTranslation(pairs, item.LangId);
				if (translation != null)
				{
					switch (item.Rule.DataType)
					{
						case LocalizationRule.LocalizedDataType.NodeValue:
							// Setting XElement.Value replaces all of the element's content,
							// including any child elements, with a single text node.
							item.Element.Value = translation;
							break;
						case LocalizationRule.LocalizedDataType.Attribute:
							{
								// An attribute rule whose attribute is missing from the element is
								// skipped without error.
								XAttribute attribute = item.Element.Attribute(item.Rule.ItemName);
								if (attribute != null)
								{
									attribute.Value = translation;
								}
								break;
							}
					}
				}
			}
		}

		/// <summary>
		///  Find the translation for the given langId within the given pairs.
		/// </summary>
		/// <param name="pairs">pair elements</param>
		/// <param name="langId">langId</param>
		/// <returns></returns>
		public static String FindTranslation(XElement[] pairs, string langId)
		{
			foreach (XElement e in pairs)
			{
				// The comparison ignores case. A pair without lang_id compares as null, so it can
				// match only when langId is itself null.
				if (String.Compare(GetLangIdAttributeValue(e), langId,StringComparison.OrdinalIgnoreCase) == 0)
				{
					return e.Value;
				}
			}

			return null;
		}

		/// <summary>
		///	 Returns the language dependent filename for the given filename and culture info.
		/// </summary>
		/// <param name="objectFilename">File name.</param>
		/// <param name="targetCulture">Target culture info.</param>
		/// <param name="includeOriginal">Should the original file name be included.</param>
		/// <returns>The language dependent filename.</returns>
		public static string GetLanguageFilename(
			string objectFilename,
			CultureInfo targetCulture,
			bool includeOriginal = false)
		{
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}

			if (String.IsNullOrEmpty(objectFilename))
			{
				throw new ArgumentNullException("Object file name is null or empty.");
			}

			// For the native culture, the name is returned unchanged, extension included, unless
			// includeOriginal forces the suffixed form.
			if (!includeOriginal && IsNativeLanguage(targetCulture))
			{
				return objectFilename;
			}

			// The culture suffix goes before the extension, and the extension is then always
			// replaced by "xml". For example, "C:\data\obj.abc" with de-DE gives
			// "C:\data\obj_lang_de_DE.xml". The dashes in the culture name become underscores.
			return Path.ChangeExtension(
				Path.GetDirectoryName(objectFilename) +
				Path.DirectorySeparatorChar.ToString() +
				Path.GetFileNameWithoutExtension(objectFilename) +
				string.Format("_lang_{0}", targetCulture.Name.Replace("-", "_")) +
				Path.GetExtension(objectFilename)
				, "xml");
		}


		/// <summary>
		/// Returns the languaged dependent directory name, for the given directory and culture info.
		/// </summary>
		/// <param name="directory">directory name</param>
		/// <param name="targetCulture">Culture info.</param>
		/// <returns>The language dependent directory name.</returns>
		public static string GetLanguageSpecificDirectoryName(string directory, CultureInfo targetCulture)
		{
			if (targetCulture == null)
			{
				return directory;
			}

			if (string.IsNullOrEmpty(directory))
			{
				return directory;
			}

			if (targetCulture.Equals(Defines.CultureInfo))
			{
				return directory;
			}

			// For example, "Docs" with fr-FR gives "Docs_lang_fr_FR". Unlike GetLanguageFilename,
			// a null culture returns the directory unchanged instead of throwing.
			return directory + string.Format("_lang_{0}", targetCulture.Name.Replace("-", "_"));
		}

		/// <summary>
		/// Removes all the translations, which is not in the given xNode.
		/// </summary>
		/// <param name="xNode">Translated xml.</param>
		/// <param name="xNodeLocalized">Localization xml to update.</param>
		public static void RemoveUnusedTranslationsSync(XElement xNode, XElement xNodeLocalized)
		{

			// This query is deferred, so the Contains call below enumerates it again for each
			// pair. Contains uses ordinal, case-sensitive string equality, unlike the
			// case-insensitive lookups elsewhere in this class.
			var keys = from node in xNode.Descendants()
					   from item in LocalizationRule.ParseAttribute(GetLangIdAttributeValue(node))
					   select item.LangId;

			// The LINQ to XML Remove extension copies the matches before detaching them, so
			// removing while filtering the same children is allowed.
			xNodeLocalized.Elements(PAIR)
				.Where(n => !keys.Contains(n.Attribute(LANG_ID).Value))
				.Remove();
		}

		/// <summary>
		/// Removes all unused translations asynchronously.
		/// </summary>
		/// <param name="xNode">Translated xml.</param>
		/// <param name="xNodeLocalized">Localization xml to update.</param>
		/// <returns>The task.</returns>
		public async static Task RemoveUnusedTranslations(XElement xNode, XElement xNodeLocalized)
		{
			// The arguments are checked here, before the task starts, so a null argument throws at
			// the call rather than from inside the task.
			if (xNode == null)
			{
				throw new ArgumentNullException("XNode is null.");
			}

			if (xNodeLocalized == null)
			{
				throw new ArgumentNullException("XNodeLocalized is null.");
			}

			// The work runs on a thread-pool thread and mutates xNodeLocalized. Callers must not
			// read or change either tree until the returned task completes.
			Task task = new Task(() => {
				RemoveUnusedTranslationsSync(xNode, xNodeLocalized);
			});
			task.Start();
			await task;
		}



		/// <summary>
		///	 Returns the latex section begin tag language dependent on selected culture language.
		/// </summary>
		/// <param name="targetCulture">culture info.</param>
		/// <param name="fontName">Font name</param>
		/// <returns>latex section begin tag</returns>
		public static string GetLanguageLatexSectionBegin(CultureInfo targetCulture, string fontName)
		{
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}

			// Only these exact culture names get a CJK environment; other cultures get an empty
			// string, so callers can concatenate it unconditionally. This list must stay identical
			// to the one in GetLanguageLatexSectionEnd so begin and end tags balance.
			switch (targetCulture.Name)
			{
				case "zh-CN":
				case "ja-JP":
				case "ko-KR":
					return @"\begin{CJK}{UTF8}{" + fontName + "}";
			}

			return string.Empty;
		}

		/// <summary>
		///	 Returns the latex section end tag language dependent on selected culture language.
		/// </summary>
		/// <param name="targetCulture">culture info.</param>
		/// <returns>latex section end tag</returns>
		public static string GetLanguageLatexSectionEnd(CultureInfo targetCulture)
		{
			if (targetCulture == null)
			{
				throw new ArgumentNullException("Target Culture is null.");
			}

			// This list must match GetLanguageLatexSectionBegin, or a CJK environment is opened
			// without being closed, or closed without being opened.
			switch (targetCulture.Name)
			{
				case "zh-CN":
				case "ja-JP":
				case "ko-KR":
					return @"\end{CJK}";
			}

			return string.Empty;
		}

		/// <summary>
		/// Replaces characters with \u i.e. character will be in Uni code format.
		/// </summary>
		/// <param name="text">text to replace.</param>
		/// <returns>unicode replaced text.</returns>
		public static string ReplaceUnicodeChars(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			StringBuilder builder = new StringBuilder();
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			// Encoding.Unicode is UTF-16 little-endian, so bytes[i] is the low byte and bytes[i +
			// 1] the high byte of each code unit. The array length is always even, so the pair
			// loop covers every code unit.
			for (int i = 0; i < (bytes.Length - 1); i += 2)
			{
				char c = (char)bytes[i];
				// A zero high byte means U+0000 to U+00FF. Only then does the low byte alone equal
				// the character, which is why c is read only inside this branch.
				if (bytes[i + 1] == 0)
				{
					if (!char.IsLetter(c) || ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
					{
						builder.Append((char)bytes[i]);
						continue;
					}
				}

				builder.Append("\\u");
				builder.Append(bytes[i + 1].ToString("X2"));
				builder.Append(bytes[i].ToString("X2"));
			}

			return builder.ToString();
		}

		/// <summary>
		/// Returns the chinese section for the given text returns text if it is  non chinese text.
		/// </summary>
		/// <param name="text">text to check if it is chinese or not</param>
		/// <returns>Chinese section if it is chinese text otherwise text</returns>
		public static string GetChineseSection(string text)
		{
			// A null text throws here; only whitespace-only text returns early, as an empty
			// string.
			string textTrimmed = text.Trim();
			if (string.IsNullOrEmpty(textTrimmed))
			{
				return textTrimmed;
			}
			StringBuilder sb = new StringBuilder();
			// The trimmed text goes into the first \texorpdfstring argument unchanged. The escaped
			// form goes into the second, which hyperref uses where only plain PDF strings are
			// allowed.
			sb.Append(@"\texorpdfstring{"+ textTrimmed + "}{");
			// The same UTF-16 little-endian byte pairs as in ReplaceUnicodeChars are used here,
			// but each byte is written as a three-digit octal escape with the high byte first. For
			// example, U+4E2D gives high 0x4E = "116" and low 0x2D = "055", so it becomes
			// "\116\055".
			byte[] buf = Encoding.Unicode.GetBytes(textTrimmed);
			for (int i = 0; i < buf.Length - 1; i += 2)
			{
				if (buf[i + 1] == 0)
				{
					// Code units up to U+00FF are appended raw, including non-ASCII ones such as
					// 'é'.
					sb.Append((char)buf[i]);
				}
				else
				{
					sb.Append(@"\");
					sb.Append(appendZero(Convert.ToString(buf[i + 1], 8)));
					sb.Append(@"\");
					sb.Append(appendZero(Convert.ToString(buf[i], 8)));
				}
			}

			sb.Append("}");
			return sb.ToString();
		}

		/// <summary>
		/// Updates  the translated attribute for the given translateNode.
		/// </summary>
		/// <param name="root">Xml root.</param>
		/// <param name="localizationRules">Localization rule.</param>
		/// <returns>true if it is updated otherwise false.</returns>
		public static bool UpdateNodesWithGuid(
			XElement root,
			LocalizationRule[] localizationRules)
		{
			bool result = false;
			foreach (LocalizationRule rule in localizationRules)
			{
				foreach (XElement item in rule.GetNodes(root))
				{
					// The non-short-circuit |= makes every node of every rule get processed. The
					// result is true if any single node changed.
					result |= UpdateNodeWithGuid(item, rule);
				}
			}

			return result;
		}

		/// <summary>
		/// Updates  the translated attribute for the given translateNode.
		/// </summary>
		/// <param name="translateNode">Xml node.</param>
		/// <param name="localizationRule">Localization rule</param>
		/// <param name="guid">Guid but if null is given then new guid will be generated.</param>
		/// <returns>true if it is updated otherwise false.</returns>
		public static bool UpdateNodeWithGuid(
			XElement translateNode,
			LocalizationRule localizationRule,
			string guid = null)
		{
			bool result = false;
			XAttribute langValue = translateNode.Attribute(LANG_ID);
			if (langValue == null)
			{
				result = true;
				// A fresh Guid is generated per call when none is passed, so two calls without a
				// guid never share an id.
				translateNode.Add(new XAttribute(LANG_ID, GetLocalizationItemString(
					localizationRule, guid == null ? Guid.NewGuid().ToString() : guid)));
			}
			else
			{
				// Check of Duplicates.
				if (LocalizationRule.ParseAttribute(langValue.Value).FirstOrDefault(item => item.Rule.Equals(localizationRule)) != null)
				{
					return false;
				}

				// The new entry is appended to the existing text with no separator added here. The
				// separator comes only from the ";" that attribute-rule strings end with.
				langValue.Value = langValue.Value + GetLocalizationItemString(
					localizationRule, guid == null ? Guid.NewGuid().ToString() : guid);

				result = true;
			}

			return result;
		}

		/// <summary>
		/// Returns the localization language file for the given root node.
		/// </summary>
		/// <param name="root">root node</param>
		/// <param name="rules">Localization rules.</param>
		/// <returns>Localization file</returns>
		public static XElement GetLanguageFile(XElement root, LocalizationRule[] rules)
		{
			List<LocalizationItem> guids = new List<LocalizationItem>();
			foreach (LocalizationRule rule in rules)
			{
				rule.GetValuesPairs(root, guids, rule, false);
			}

			XElement result = new XElement(ROOT);
			foreach (LocalizationItem i in guids)
			{
				XElement pair = new XElement(PAIR);
				pair.Add(new XAttribute(LANG_ID, i.LangId));

				// The mandatory attribute is written only when true; its absence means not
				// mandatory.
				if (i.Rule.Mandatory)
				{
					pair.Add(new XAttribute(XML_MANDATORY, true));
				}

				pair.Value = i.Value;
				result.Add(pair);
			}

			return result;
		}

		/// <summary>
		/// Returns the language file for the Version node.
		/// </summary>
		/// <param name="translateNodes">Translation nodes</param>
		/// <param name="versionData">version data</param>
		/// <returns>Language file.</returns>
		public static XElement GetLanguageFileForVersionNodes(XElement[] translateNodes,
															  Dictionary<string, string> versionData)
		{
			XElement result = new XElement(ROOT);
			foreach (XElement item in translateNodes)
			{
				// Nodes with empty or whitespace-only text get no pair, even when versionData
				// holds a value for them.
				if (string.IsNullOrWhiteSpace(item.Value))
				{
					continue;
				}

				string lang = GetLangGuidValueRule(item);
				// Each non-blank node needs a node-value lang_id. A null key makes ContainsKey
				// throw ArgumentNullException.
				if (versionData.ContainsKey(lang))
				{
					XElement pair = new XElement(PAIR);
					pair.Add(new XAttribute(LANG_ID, lang));
					pair.Value = versionData[lang];
					result.Add(pair);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the translation value for the given localization item.
		/// </summary>
		/// <param name="langId">Language id.</param>
		/// <param name="langFile">Language file.</param>
		/// <returns>translated value for the given localization item, null if no translation is found</returns>
		public static string GetTranslatedValueFromLanuageFile(string langId, XElement langFile)
		{
			// All descendants are searched, not only direct pair children. The first element whose
			// lang_id matches, ignoring case, supplies the value.
			foreach (XElement node in langFile.Descendants())
			{
				XAttribute value = node.Attribute(LANG_ID);
				if (value != null &&
					string.Compare(value.Value, langId, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return node.Value;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the xml writer settings.
		/// </summary>
		/// <returns>Xml writer setting.</returns>
		public static XmlWriterSettings GetSaveSettings()
		{
			// A new instance is returned on each call, so a caller can change its copy without
			// affecting others. The output is indented by two spaces and has no XML declaration.
			return new XmlWriterSettings
			{
				OmitXmlDeclaration = true,
				Indent = true,
				IndentChars = "  "
			};
		}

		/// <summary>
		/// Return the localization item string for the given parameters.
		/// </summary>
		/// <param name="rule">Localization rule.</param>
		/// <param name="guid">Lang Id.</param>
		/// <returns>Localization item string.</returns>
		public static string GetLocalizationItemString(LocalizationRule rule, string guid)
		{

			// Case of value Rule.
			if (rule.DataType == LocalizationRule.LocalizedDataType.NodeValue)
			{
				return guid;
			}

			// A node-value rule stores the bare guid. An attribute rule stores "<lang attribute
			// string>:guid;", so several attribute entries can be concatenated in one lang_id
			// value. For example, guid "abc" gives "abc" for a node-value rule and "<lang
			// attribute string>:abc;" for an attribute rule.
			return rule.GetLangAttributeString() + ":" + guid + ";";
		}

		/// <summary>
		/// Returns the xml attribute for the value rule
		/// </summary>
		/// <param name="guid">Gui</param>
		/// <returns>valur rule  xml attribute</returns>
		public static XAttribute GetLocalizationItemAttributeValueRule(string guid)
		{
			return new XAttribute(LANG_ID,
				GetLocalizationItemString(new LocalizationRule(null,
				LocalizationRule.LocalizedDataType.NodeValue, false), guid));
		}

		/// <summary>
		/// Returns the Localization item string for the Value Rule.
		/// </summary>
		/// <param name="guid">java key.</param>
		/// <returns>Localization item string for translation attribute.</returns>
		public static string GetLocalizationItemStringValueRule(string guid)
		{
			return GetLocalizationItemString(new LocalizationRule(null,
				LocalizationRule.LocalizedDataType.NodeValue, false), guid);
		}

		/// <summary>
		/// Sets the value for the lang id, removes the node if the value is null.
		/// </summary>
		/// <param name="node">Xml node.</param>
		/// <param name="guid">Lang guid.</param>
		/// <param name="rule">Localization rule.</param>
		public static void SetLangIdAttribute(XElement node, string guid, LocalizationRule rule)
		{
			XAttribute langIdAttribute = node.Attribute(LANG_ID);
			// A missing attribute is created in the rule's format. An existing one is overwritten
			// with guid as given, which replaces every entry it held. A null guid removes it, and
			// a null guid with no attribute does nothing.
			if (langIdAttribute == null && guid != null)
			{
				node.Add(new XAttribute(LANG_ID, GetLocalizationItemString(rule, guid)));
			}
			else
			{
				if (langIdAttribute != null)
				{
					if (guid != null)
					{
						langIdAttribute.Value = guid;
					}
					else
					{
						langIdAttribute.Remove();
					}
				}
			}
		}


		/// <summary>
		///	 Sets the value rule value for the lang id, removes the node if the value is null.
		/// </summary>
		/// <param name="node">Xml node.</param>
		/// <param name="value">Lang guid.</param>
		public static void SetLangIdAttributeValueRule(XElement node, string value)
		{
			SetLangIdAttribute(node, value, new LocalizationRule(
				LocalizationRule.LocalizedDataType.NodeValue, false));
		}

		/// <summary>
		/// Returns the lang id attribute value for the given element.
		/// </summary>
		/// <param name="element">element</param>
		/// <returns>Value of xml :lang.</returns>
		public static string GetLangIdAttributeValue(XElement element)
		{
			if (element == null)
			{
				return null;
			}
			XAttribute value = element.Attribute(LANG_ID);
			if (value == null)
			{
				return null;
			}

			return value.Value;
		}

		/// <summary>
		/// Returns the layout localization file name.
		/// </summary>
		/// <returns>Translation file name</returns>
		public static string GetLayoutTrlFilename()
		{
			// LAYOUT_FILE has no extension, so this yields "Layout.trl".
			return Path.ChangeExtension(LAYOUT_FILE, EXT_TRL);
		}

		/// <summary>
		/// Gets the Guid of the Java key for the given node with lang id.
		/// </summary>
		/// <param name="node">Xml element.</param>
		/// <returns>Java key which is combination of framework node and Gui.</returns>
		public static string GetLangGuidValueRule(XElement node)
		{
			string langId = GetLangIdAttributeValue(node);
			if (langId == null)
			{
				return null;
			}

			// Only the first node-value entry is returned. A lang_id holding only attribute
			// entries yields null.
			foreach (LocalizationItem item in LocalizationRule.ParseAttribute(langId))
			{
				if (item.Rule.DataType == LocalizationRule.LocalizedDataType.NodeValue)
				{
					return item.LangId;
				}
			}

			return null;
		}

		/// <summary>
		/// Updates the language file with translation.
		/// </summary>
		/// <param name="languageFile">Xml language file.</param>
		/// <param name="item">Localization item</param>
		/// <param name="value">value of the item</param>
		public static void UpdateLanguageFileWithLocalizationItem(
			XElement languageFile,
			LocalizationItem item, string value)
		{
			// The match ignores case. Every existing pair must carry lang_id, or this lambda
			// throws NullReferenceException.
			XElement pair = languageFile.Elements(PAIR).FirstOrDefault(e => String.Compare(e.Attribute(LANG_ID).Value,
															item.LangId, StringComparison.OrdinalIgnoreCase) == 0);
			if (pair == null)
			{
				// A missing pair is appended at the end of the file, so new translations
				// accumulate after existing ones.
				pair = new XElement(PAIR, new XAttribute(LANG_ID, item.LangId), string.Empty);
				languageFile.Add(pair);
			}

			pair.Value = value;
		}

		/// <summary>
		/// Escape the key fields from invalid xml charactors
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static String EscapeI18Key(String value)
		{
			// Spaces become underscores before the loop, so they are not remapped by the modulo
			// rule below.
			value = value.Replace(" ", "_");
			foreach (char c in value)
			{
				// The loop runs over the string as it was when the loop began. A replacement
				// letter always passes this test, so it is never remapped again.
				if (!(Char.IsLetterOrDigit(c) || (c == '_')))
				{
					// Any character that is not a letter, digit or underscore becomes 'A' + code %
					// 26. For example, '-' (45) gives 'T' and '.' (46) gives 'U', which ToLower
					// then turns into "t" and "u". Every occurrence is replaced at once. The
					// mapping depends only on the code modulo 26, so distinct inputs can yield the
					// same key. A null value throws.
					char repacer = (char)((int)'A' + (c % 26));
					value = value.Replace(c.ToString(), repacer.ToString());
				}
			}

			return value.ToLower();
		}


		private static string appendZero(string text)
		{
			// This left-pads to three digits, e.g. "55" becomes "055". A byte never exceeds octal
			// "377", so input longer than three is not expected from GetChineseSection.
			int remaining = 3 - text.Length;
			if (remaining <= 0)
			{
				return text;
			}

			foreach (char c in Enumerable.Repeat('0', remaining))
			{
				text = c.ToString() + text;
			}

			return text;
		}
		private static LocalizationRule[] GetRulesForTranslation(XElement root)
		{
			// The rule set is chosen by the root element's local name only. Any other root throws
			// InvalidOperationException, which propagates out of GetNodesWithValueGuid and
			// TranslateFile. HtmlTranslationRules is never selected here.
			switch (root.Name.LocalName)
			{
				case "object":
					// Object Translation.
					return ObjectTranslationRules;
				case "project_information":
					return ProjectTranslationRules;
				case "operation_panel":
					return LayoutTranslationRules;
				default:
					throw new InvalidOperationException("Node is not recognized.");
			}
		}
	}
}
