/*
 * Pairs a display text with a filter category, an optional value and an optional parent
 * CraftingEffectItem. Each constructor sets a larger part of these, and the members it does not
 * take stay null.
 */
using System.Windows.Forms;
using VoK.Sdk.Ddo;
using VoK.Sdk.Ddo.Enums;
using VoK.Sdk.Ddo.Models;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using static VoK.Sdk.Enums.DdoProperty;

namespace LGS
{
    internal class FilterItem
    {
        public string Text { get; set; }
        public FilterCategory FilterType { get; set; }
        public object Value { get; set; }
        public CraftingEffectItem ParentItem { get; set; }

        public FilterItem() { }
        public FilterItem( string text, FilterCategory filterType)
        {
            Text = text;
            FilterType = filterType;
        }

        public FilterItem( string text, FilterCategory filterType, object value)
        {
            Text = text;
            FilterType = filterType;
            Value = value;
        }

        public FilterItem( string text, FilterCategory filterType, object value, CraftingEffectItem parentItem)
        {
            Text = text;
            FilterType = filterType;
            Value = value;
            ParentItem = parentItem;
        }

        /// <summary>
        /// Controls that show items through ToString display Text, so a FilterItem can go straight
        /// into a list.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
