/*
 * A device's crafting slot, the base of the items a slot can hold, and the kinds of filter the
 * planner narrows a slot's choices by. A slot is named in the data file; the effects whose Parent
 * is that name are its choices, and the one picked is kept in Item.
 */
using Newtonsoft.Json;

namespace LGS
{
    public class CraftingSlot
    {
        /// <summary>
        /// Name of the slot, matched by CraftingEffect.Parent.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The item chosen for the slot, null until one is chosen.
        /// </summary>
        [JsonIgnore]
        public CraftingItem Item { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Something a crafting slot can hold.
    /// </summary>
    public class CraftingItem
    {
    }

    public enum FilterCategory
    {
        All,
        Tier,
        ShardPower,
    }
}
