/*
 * Defines the JSON-serializable records for craftable items, plus the tree nodes, combo sets and
 * enums built around them. TreasureItem is the main record. Its enum-typed properties are written
 * as member names through StringEnumConverter, while a few runtime counters are kept out of the
 * JSON. ShardPower merges the energy, essence and gem kinds into one enum, and its first seven
 * members match ShardEnergyType by value, so the two extension methods can simply cast between
 * them. HexUIntConverter reads and writes unsigned ids as 0x-prefixed hexadecimal strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LgsUpdater
{
    using VoK.Sdk.Ddo.Enums;
    using CraftingDevice = LGS.CraftingDevice;

    public class TreasureItem
    {
        public string Name { get; set; }
        public string RecipeName { get; set; }
        public CraftingDevice ParentDevice { get; set; }
        public uint? Id { get; set; }
        public string Description { get; set; }
        public int? IconId { get; set; }
        public string IconSource { get; set; }
        public uint? ResultID { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public IngredientType? IngredientType { get; set; } = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public WeenieType? WeenieType { get; set; } = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public AugmentType? AugmentType { get; set; } = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public WeaponType? WeaponType { get; set; } = null;
        /// <summary>
        /// Applies the converter to each list element, so a trait list is written as an array of
        /// names rather than numbers.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public List<TreasureTrait> Traits { get; set; } = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public TreasureTier? Tier { get; set; } = null;
        [JsonConverter(typeof(StringEnumConverter))]
        public ShardEnergyType? ShardEnergyType { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ShardEssenceType? ShardEssenceType { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ShardGemType? ShardGemType { get; set; }
        /// <summary>
        /// Quantity, MaxQuantity and CurrencyValue are marked JsonIgnore, so they are neither
        /// written nor read and hold only in-memory values.
        /// </summary>
        [JsonIgnore]
        public int? Quantity { get; set; }
        [JsonIgnore]
        public int? MaxQuantity { get; set; }
        [JsonIgnore]
        public int? CurrencyValue { get; set; }
        public int? MinLevel { get; set; }
        public int? ItemPower { get; set; }
        public bool? ComboGem { get; set; }
        public List<CreatedItem> Creates { get; set; }
        public List<Ingredient> Ingredients { get; set; }
        public List<ItemEffect> OnUseEffects { get; set; }
        public List<ItemEffect> OnCreationEffects { get; set; }
        public List<ItemEffect> OnEquipEffects { get; set; }
        public List<ItemEffect> OnSlottedEffects { get; set; }
        public string Damage { get; set; }
        public string Crit { get; set; }
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public List<DamageType> DamageTypes { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Returns an empty string rather than null when Name is unset, so callers always get a
        /// non-null string.
        /// </summary>
        public override string ToString()
        {
            return Name ?? "";
        }
    }

    public class CreatedItem
    {
        public string Name { get; set; }
        public uint? FileId { get; set; }

        /// <summary>
        /// Unlike TreasureItem, this returns Name as is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public enum RecipeNodeType
    {
        Label,
        Ingredient,
        SubIngredient,
        Item,
        Augment,
        Active,
    }

    public class RecipeNode
    {
        public RecipeNodeType NodeType { get; set; }
        public string Text { get; set; }
        public int Quantity { get; set; }
        public TreasureItem Item { get; set; }
        public Ingredient Ingredient { get; set; }
        /// <summary>
        /// Parent points to the enclosing node, letting code walk upward from any node toward the
        /// root.
        /// </summary>
        public RecipeNode Parent { get; set; }
        public bool IsChecked { get; set; }
    }

    public class ComboSet
    {
        /// <summary>
        /// Stores the passed lists by reference without copying them, so later changes to those
        /// lists show through this set.
        /// </summary>
        public ComboSet(List<string> comboNames,List<FocusEnergy> focusA, List<FocusEnergy> focusB, List<FocusEnergy> tier3FocusA, List<FocusEnergy> tier3FocusB, List<ShardPower> shardPowers)
        {
            ComboNames = comboNames;
            FocusEnergyA = focusA;
            FocusEnergyB = focusB;
            Tier3FocusEnergyA = tier3FocusA;
            Tier3FocusEnergyB = tier3FocusB;
            ShardPowers = shardPowers;
        }

        public List<string> ComboNames { get; set; }
        public List<FocusEnergy> FocusEnergyA { get; set; }
        public List<FocusEnergy> FocusEnergyB { get; set; }
        public List<FocusEnergy> Tier3FocusEnergyA { get; set; }
        public List<FocusEnergy> Tier3FocusEnergyB { get; set; }
        /// <summary>
        /// The internal setter lets only code inside this assembly replace the list, while the
        /// other lists can be set publicly.
        /// </summary>
        public List<ShardPower> ShardPowers { get; internal set; }
    }

    public static class ShardPowerExtensions
    {
        /// <summary>
        /// Casts by numeric value, so Earth through Positive_Energy keep their names; for example
        /// ShardPower.Fire (4) becomes ShardEnergyType.Fire (4). Ethereal and later members map to
        /// values that ShardEnergyType has no name for.
        /// </summary>
        public static ShardEnergyType ToEnergyType(this ShardPower power) { return (ShardEnergyType)power; }
    }

    public static class ShardEnergyTypeExtensions
    {
        /// <summary>
        /// The reverse cast: every ShardEnergyType member has a ShardPower member with the same
        /// name at the same value.
        /// </summary>
        public static ShardPower ToShardPower(this ShardEnergyType energy) { return (ShardPower)energy; }
    }

    /// <summary>
    /// Members take the default values 0 through 9, from First to Tenth.
    /// </summary>
    internal enum Position
    {
        First,
        Second,
        Third,
        Fourth,
        Fifth,
        Sixth,
        Seventh,
        Eighth,
        Ninth,
        Tenth,
    }

    public sealed class HexUIntConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches only the non-nullable uint type.
            return typeof(uint).Equals(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes lowercase hex with a 0x prefix; for example 255 becomes "0xff".
            writer.WriteValue($"0x{value:x}");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var text = reader.Value as string;
            // Rejects tokens that are not strings, such as a plain JSON number, and strings
            // without the 0x prefix.
            if (text is null || !text.StartsWith("0x"))
            {
                throw new JsonSerializationException();
            }

            // Base-16 Convert.ToUInt32 accepts the 0x prefix, so "0x1A" yields 26; values above
            // 0xFFFFFFFF throw OverflowException.
            return Convert.ToUInt32(text, 16);
        }
    }

    /// <summary>
    /// Maps each damage kind name to a fixed numeric id.
    /// </summary>
    internal enum DamageTypeStringId
    {
        None = 1090537269,
        Acid = 1090527941,
        Sonic = 1090527942,
        Fire = 1090527586,
        Electric = 1090527943,
        Cold = 1090527944,
        Good = 1090527939,
        Evil = 1090537271,
        Lawful = 1090559318,
        Chaotic = 1090559319,
        Magic = 1090537270,
        Force = 1090527945,
    }

    /// <summary>
    /// Undef is 0, so an unset non-nullable TreasureTier reads as Undef.
    /// </summary>
    public enum TreasureTier
    {
        Undef,
        Tier1,
        Tier2,
        Tier3,
        DualTier3,
        Active,
        Weapon,
        Equipment,
        ManufacturedIngredient,
        RawIngredient,
        Mythic,
        ImmortalsHeart,
        StarterQuestItem,
    }

    /// <summary>
    /// As with the other shard enums, Undef at 0 is the default value.
    /// </summary>
    public enum ShardGemType
    {
        Undef,
        Dominion,
        Escalation,
        Opposition,
    }

    public enum ShardEssenceType
    {
        Undef,
        Ethereal,
        Material,
    }

    public enum ShardEnergyType
    {
        Undef,
        Earth,
        Water,
        Air,
        Fire,
        Negative_Energy,
        Positive_Energy,
    }

    /// <summary>
    /// The energy members share values 0 to 6 with ShardEnergyType, followed by the essence and gem
    /// kinds at 7 to 11.
    /// </summary>
    public enum ShardPower
    {
        Undef,
        Earth,
        Water,
        Air,
        Fire,
        Negative_Energy,
        Positive_Energy,
        Ethereal,
        Material,
        Dominion,
        Escalation,
        Opposition,
    }
}
