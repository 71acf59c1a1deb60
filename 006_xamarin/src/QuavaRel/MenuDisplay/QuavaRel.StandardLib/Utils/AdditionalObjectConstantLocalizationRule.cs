/*
 * Finds the string values of constants that menu and button captions refer to and turns them into
 * localization items. GetNodes first gathers constant names from captions that use a constant,
 * then returns the value_string element of each matching STRING constant. GetValuesPairs reads
 * each returned element's lang_id attribute and adds one item holding the element's text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace QuavaRel.StandardLib.Utils
{
public class AdditionalObjectConstantLocalizationRule : LocalizationRule
 {
     public AdditionalObjectConstantLocalizationRule()
             : base(string.Empty, LocalizedDataType.NodeValue, false)
     {
     }

     public override void GetValuesPairs(XElement root, List<LocalizationItem> resultItemsList, LocalizationRule rule, bool storeElements = false)
     {
         foreach (XElement node in GetNodes(root))
         {
             XAttribute langAttr = node.Attribute("lang_id");
             if (langAttr != null)
             {
                 // Only an attribute that parses to exactly one item is kept; zero or several
                 // items are dropped, and elements without lang_id are skipped.
                 LocalizationItem[] items = ParseAttribute(langAttr.Value);
                 if (items.Length == 1)
                 {
                     items[0].Value = node.Value;
                     resultItemsList.Add(items[0]);
                 }
             }
         }
     }

     /// <summary>
     /// Returns the string value elements of the constants used by captions
     /// </summary>
     /// <param name="root">Root element in XPath expression</param>
     public override XElement[] GetNodes(XElement root)
     {
         List<string> constantNames = new List<string>();

         string[] xnames = {
         "menu_configuration/descendant::node()[name()=\"line_option\"]/caption",
         "menu_configuration/descendant::node()[name()=\"line\"]/caption",
         "menu_configuration/descendant::node()[name()=\"category\"]/caption",
         "button_configuration/button/caption"
         };

         /* Find names of the constants which are necessary */
         foreach (string expr in xnames)
         {
             foreach (XElement constNameElem in root.XPathSelectElements(expr))
             {
                 XAttribute nodeAttribute = constNameElem.Attribute("constant_usage");
                 XAttribute nodeAttribute2 = constNameElem.Attribute("constant_name");
                 // The usage flag is compared case-insensitively, so "true" and "TRUE" both count.
                 // An empty constant name is ignored.
                 if (nodeAttribute2 != null && nodeAttribute != null && string.Compare(nodeAttribute.Value, "True", true) == 0 &&
                     !string.IsNullOrEmpty(nodeAttribute2.Value))
                 {
                     constantNames.Add(nodeAttribute2.Value);
                 }
             }
         }


         var res = new List<XElement>();
         // Each constant element appears once however many captions name it, because the name list
         // is only searched. For example, two captions naming Title yield one value_string
         // element.
         foreach (XElement constant in from constant in root.XPathSelectElements("constant_configuration/constant")
                                       where constantNames.Contains(constant.Element("name").Value)
                                       select constant)
         {
             // Only constants whose value_type is STRING, matched case-insensitively, contribute
             // an element.
             if (string.Compare(constant.Element("value_type").Value, "STRING", true) == 0)
             {
                 res.Add(constant.Element("value_string"));
             }
             
         }

         return res.ToArray();
     }

 }
}
