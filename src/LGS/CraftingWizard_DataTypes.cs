/*
 * Defines the records the planner reads from JSON and works with: components, crafting devices
 * with their slots, effects and their stat modifications, and legendary items that keep their
 * ingredients as a nested list of the same type. Enum properties carry StringEnumConverter, so
 * Newtonsoft.Json reads and writes them as member names rather than numbers, and list properties
 * apply it to each element through ItemConverterType. Properties marked JsonIgnore are never read
 * from or written to JSON and must be set in code. CraftingDevice caps its slots through
 * AddCraftingSlot, and LegendaryItem copies itself through Clone.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using VoK.Sdk.Ddo.Enums;
using VoK.Sdk.Enums;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace LGS
{
    /// <summary>
    /// A component's tier plus its optional energy, essence and gem kinds; the three nullable ones
    /// stay null when the JSON leaves them out.
    /// </summary>
    public class LegendaryComponent
    {
        /// <summary>
        /// Name of the Legendary Component
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tier of the Legendary Component
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_Tier Tier { get; set; }

        /// <summary>
        /// Energy of the Legendary Component
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Currency_Primal? Energy { get; set; }

        /// <summary>
        /// Essence of the Legendary Component
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Currency_Element? Essence { get; set; }

        /// <summary>
        /// Gem of the Legendary Component
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Gem_Type? Gem { get; set; }

        /// <summary>
        /// Returns the name of the Legendary Component
        /// </summary>
        public override string ToString()
        {
            // Returns Name as it is, which is null if it was never set.
            return Name;
        }
    }

    /// <summary>
    /// A named device with two icon ids and a slot count; Device_Num_Slots limits how many slots
    /// AddCraftingSlot will add.
    /// </summary>
    public class CraftingDevice
    {
        public string Name { get; set; }

        /// <summary>
        /// Icon ID
        /// </summary>
        public int IconId { get; set; }

        /// <summary>
        /// Orb Image ID
        /// </summary>
        public int OrbImageId { get; set; }

        /// <summary>
        /// This is how many slots the device should have
        /// </summary>
        public int Device_Num_Slots { get; set; }

        //These are the Crafting Slots.
        private List<CraftingSlot> _craftingSlots = new List<CraftingSlot>();
        public List<CraftingSlot> CraftingSlots
        {
            get { return _craftingSlots; }
            // The setter replaces the whole list, which skips the Device_Num_Slots limit and may
            // leave the list null.
            set { _craftingSlots = value; }
        }

        /// <summary>
        /// Adding a new Crafting Slot.  It is only added while the list holds fewer slots than the device has.
        /// </summary>
        /// <param name="slot">
        /// Crafting Slot
        /// </param>
        public void AddCraftingSlot(CraftingSlot slot)
        {
            // A null slot is ignored without any error.
            if( slot != null)
            {
                // If CraftingSlots is null, the lifted comparison is false and nothing is added.
                // With Device_Num_Slots 3 and three slots already held, 3 < 3 fails and the slot
                // is dropped. A count of 0 or less never lets any slot in.
                if(CraftingSlots?.Count < Device_Num_Slots)
                {
                    CraftingSlots.Add(slot);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a CraftingEffect as a CraftingItem so that it is listed by its effect's name.
    /// </summary>
    public class CraftingEffectItem : CraftingItem
    {
        /// <summary>
        /// The effect of the Crafting Slot
        /// </summary>
        public CraftingEffect Effect { get; set; }

        /// <summary>
        /// Returns the Crafting Slot's proper name
        /// </summary>
        public override string ToString()
        {
            // Throws NullReferenceException if Effect was never set.
            return Effect.Name;
        }
    }

    /// <summary>
    /// An effect's name, description and icon, the modifications it applies, and its optional
    /// flags, tier, shard powers, file id and parent name; the nullable members stay null when the
    /// JSON leaves them out.
    /// </summary>
    public class CraftingEffect
    {
        /// <summary>
        /// Name of the Effect
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description of the Effect
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Icon ID of the Effect
        /// </summary>
        public int IconId { get; set; }

        /// <summary>
        /// The Modifications of the Effect
        /// </summary>
        public List<EffectModification> Mods { get; set; }

        /// <summary>
        /// If the effect is propagated to the item.
        /// </summary>
        public byte? IsPropagated { get; set; }

        /// <summary>
        /// If the effect is displayed in the Item Window
        /// </summary>
        public byte? IsDisplayed { get; set; }

        /// <summary>
        /// The tier of the effect.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_Tier? Tier { get; set; }

        /// <summary>
        /// If the effect contains shard powers, it adds this property.  You can use that to determine that it has Shard Powers.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public List<LGS_Shard_Power> ShardPowers { get; set; }

        /// <summary>
        /// The File ID of the effect.
        /// </summary>
        public uint? FileId { get; set; }

        /// <summary>
        /// The parent of the effect, if it has one.
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// Returns the name of the effect.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// One stat change within an effect: how it applies (operation, bonus type, channel, set
    /// bonus), its value, and the damage types it covers.
    /// </summary>
    public class EffectModification
    {
        ///<summary>
        ///  Name of the modification.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A general description of the effect.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Starts at 0 rather than null, so a missing icon in the JSON reads as 0; only an explicit
        /// null in the JSON gives null.
        /// </summary>
        private int? _iconId = 0;

        //Icon ID from the effect.
        public int? IconId
        {
            get { return _iconId; }
            set { _iconId = value; }
        }

        ///<summary>
        ///  Denotes the set bonus of the effect.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SetBonus? SetBonus { get; set; }

        ///<summary>
        ///  These are the operations of the effect.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PropertyOp? ModOperation { get; set; }

        ///<summary>
        ///  Shows the bonus type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public BonusType? BonusType { get; set; }

        ///<summary>
        ///  Shows the Channel the modification is on
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public EffectChannel? ModChannel { get; set; }

        /// <summary>
        /// The Values of the Modification
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The Value's Type, since C# needs it.
        /// </summary>
        [JsonIgnore]
        public Type ValueType { get; set; }

        /// <summary>
        /// The mods "from" field
        /// </summary>
        [JsonIgnore]
        public uint? ModSource { get; set; }

        /// <summary>
        /// The mods "to" field
        /// </summary>
        [JsonIgnore]
        public uint? ModDestination { get; set; }

        /// <summary>
        /// What damage types are shown in the modifications
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public List<DamageType> DamageFlags { get; set; }

        /// <summary>
        /// Returns the ModSources name, which is the name of the property being modified.
        /// </summary>
        public override string ToString()
        {
            // Looks up the DdoProperty member whose value equals ModSource. JSON never fills
            // ModSource, so code must set it first: a null ModSource makes Enum.GetName throw
            // ArgumentNullException, and a value that matches no member returns null.
            return Enum.GetName(typeof(DdoProperty), ModSource);
        }
    }
    

    /// <summary>
    /// This is the main Legendary Item dialog class.  Used to store and display information for the crafting tree
    /// </summary>
    public class LegendaryItem : ICloneable
    {
        /// <summary>
        /// The Legendary item's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The Legendary Item's Required Amount.
        /// </summary>
        public int? RequiredAmount { get; set; }

        /// <summary>
        /// The Legendary Item's Tier.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_Tier? Tier { get; set; }

        /// <summary>
        /// The Legendary Item's Energy Type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Currency_Primal? ShardEnergyType { get; set; }

        /// <summary>
        /// The Legendary Item's Essence Type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Currency_Element? ShardEssenceType { get; set; }

        /// <summary>
        /// The Legendary Item's Gem Type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LGS_GG_Gem_Type? ShardGemType { get; set; }

        /// <summary>
        /// The Legendary Item's File ID.
        /// </summary>
        public uint FileId { get; set; }

        /// <summary>
        /// The Legendary Item's Icon ID, so we can have pretty pictures
        /// </summary>
        public int IconId { get; set; }

        /// <summary>
        /// The device the Legendary Item belongs to.
        /// </summary>
        public CraftingDevice ParentDevice { get; set; }

        /// <summary>
        /// List of the Ingredients necessary to craft the Legendary Item
        /// </summary>
        public List<LegendaryItem> Ingredients { get; set; }

        /// <summary>
        /// Makes a shallow copy. Scalar fields are copied, but Ingredients and ParentDevice point
        /// to the same objects as in the source, so adding to the copy's Ingredients list also
        /// changes the original's.
        /// </summary>
        public object Clone()
        {
            return new LegendaryItem
            {
                Name = this.Name,
                RequiredAmount = this.RequiredAmount,
                Tier = this.Tier,
                FileId = this.FileId,
                IconId = this.IconId,
                ShardEnergyType = this.ShardEnergyType,
                ShardEssenceType = this.ShardEssenceType,
                ShardGemType = this.ShardGemType,
                Ingredients = this.Ingredients,
                ParentDevice = this.ParentDevice
            };
        }

        /// <summary>
        /// Returns the Legendary Item's name
        /// </summary>
        public override string ToString()
        {
            // Returns Name, so controls that list items through ToString show the item's name.
            return Name;
        }
    }
}
