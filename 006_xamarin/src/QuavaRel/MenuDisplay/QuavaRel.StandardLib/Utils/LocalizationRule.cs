/*
 * Describes where localizable text sits in an XML tree (an XPath to elements, plus whether the
 * text is the element's value or one of its attributes) and collects that text. Elements are
 * tagged with a "lang_id" attribute whose value ParseAttribute turns into LocalizationItem
 * entries, each carrying a rule with no XPath. GetValuesPairs selects elements by NodeXPath,
 * parses their tags, and keeps the first entry whose rule equals this one. Equality compares only
 * DataType and ItemName, so these XPath-less parsed rules can match configured ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace QuavaRel.StandardLib.Utils
{
    public class LocalizationRule : IEquatable<LocalizationRule>
    {
        /// <summary>
        /// These separators make up lang_id tags such as "value:7;attribute@title:42".
        /// </summary>
        public const string ITEM_SEPARATOR = ";";
        public const string LANG_GUID_SEPARATOR = ":";
        public const string ITEM_VALUE_SEPARATOR = "@";
        private const string VALUE_ID = "value";
        private const string ATTRIBUTE_ID = "attribute";

        public LocalizationRule(string nodeXPath, LocalizedDataType dataType, string itemName, bool mandatory = false)
        {
            NodeXPath = nodeXPath;
            DataType = dataType;
            ItemName = itemName;
            Mandatory = mandatory;
        }

        public LocalizationRule(string nodeXPath, LocalizedDataType dataType, bool mandatory = false) : this(nodeXPath, dataType, null, mandatory)
        { }

        public LocalizationRule(LocalizedDataType dataType, bool mandatory = false) : this(null, dataType, null, mandatory)
        { }

        public string NodeXPath { get; private set; }
        public LocalizedDataType DataType { get; private set; }
        public bool Mandatory { get; set; }
        public string ItemName { get; private set; }

        public override bool Equals(object obj)
        {
            var validRule = obj as LocalizationRule;
            if (validRule == null)
                return false;
            return Equals(validRule);
        }

        /// <summary>
        /// Returns every element matching NodeXPath, in document order.
        /// </summary>
        public virtual XElement[] GetNodes(XElement root) { return root.XPathSelectElements(NodeXPath).ToArray(); }

        /// <summary>
        /// Gives "value" for NodeValue and "attribute@" plus ItemName for Attribute, e.g.
        /// "attribute@title". This matches the prefix of a tag segment without its ":id" part.
        /// </summary>
        public virtual string GetLangAttributeString()
        {
            switch (DataType)
            {
                case LocalizedDataType.NodeValue:
                    return VALUE_ID;
                case LocalizedDataType.Attribute:
                    return ATTRIBUTE_ID + ITEM_VALUE_SEPARATOR + ItemName;
            }
            return null;
        }

        /// <summary>
        /// An empty or whitespace value yields an empty array. A value with no ";" becomes one
        /// NodeValue item whose id is the whole string, even if it starts with "value:". With ";",
        /// each segment is parsed and unrecognised segments are dropped, so
        /// "value:1;attribute@alt:2" yields ids "1" and "2".
        /// </summary>
        public static LocalizationItem[] ParseAttribute(string attributeValue)
        {
            if (string.IsNullOrWhiteSpace(attributeValue))
                return new LocalizationItem[0];
            if (attributeValue.Contains(ITEM_SEPARATOR))
            {
                var split = attributeValue.Split(new[] { ITEM_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                var items = new List<LocalizationItem>();
                foreach (var item in split)
                {
                    if (item.StartsWith(ATTRIBUTE_ID + ITEM_VALUE_SEPARATOR))
                    {
                        // 10 is the length of "attribute@", so "attribute@title:42" leaves
                        // "title:42".
                        var valueString = item.Substring(10);
                        var valueSplitIndex = valueString.IndexOf(LANG_GUID_SEPARATOR[0]);
                        // Requires a non-empty attribute name before the first ":", so
                        // "attribute@:42" and segments with no ":" are skipped.
                        if (valueSplitIndex > 0)
                        {
                            var attrName = valueString.Substring(0, valueSplitIndex);
                            var attrId = valueString.Substring(valueSplitIndex + 1);
                            items.Add(new LocalizationItem(attrId, new LocalizationRule(null, LocalizedDataType.Attribute, attrName), null));
                        }
                    }
                    else if (item.StartsWith(VALUE_ID + LANG_GUID_SEPARATOR))
                    {
                        // 6 is the length of "value:", so "value:7" gives id "7".
                        var attrId = item.Substring(6);
                        items.Add(new LocalizationItem(attrId, new LocalizationRule(null, LocalizedDataType.NodeValue), null));
                    }
                }
                return items.ToArray();
            }
            return new[] { new LocalizationItem(attributeValue, new LocalizationRule(null, LocalizedDataType.NodeValue), null) };
        }

        /// <summary>
        /// Elements without a lang_id attribute are ignored. For an Attribute rule, an item is
        /// still added when the element lacks the named attribute, just with its value left unset.
        /// </summary>
        public virtual void GetValuesPairs(XElement root, List<LocalizationItem> resultItemsList, LocalizationRule rule, bool storeElements = false)
        {
            foreach (var element in root.XPathSelectElements(NodeXPath))
            {
                var attr = element.Attribute("lang_id");
                if (attr == null)
                    continue;
                var items = ParseAttribute(attr.Value);
                foreach (var item in items)
                {
                    if (item.Rule.Equals(this))
                    {
                        switch (DataType)
                        {
                            case LocalizedDataType.NodeValue:
                                item.Value = element.Value;
                                break;
                            case LocalizedDataType.Attribute:
                                var attrName = element.Attribute(ItemName);
                                if (attrName != null)
                                    item.Value = attrName.Value;
                                break;
                        }

                        if (storeElements)
                        {
                            item.Element = element;
                        }
                        // The item takes the caller's rule in place of its parsed, XPath-less one.
                        item.Rule = rule;

                        resultItemsList.Add(item);
                        // Only the first matching tag entry per element is added.
                        break;
                    }
                }
            }
        }

        public bool Equals(LocalizationRule rule)
        {
            // NodeXPath and Mandatory are not compared.
            return rule.DataType == DataType && rule.ItemName == ItemName;
        }

        public enum LocalizedDataType
        {
            NodeValue,
            Attribute
        }
    }
}
