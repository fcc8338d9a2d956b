/*
 * The parts of a TreasureItem record that TreasureData.cs names but does not hold: an ingredient
 * of a recipe, an effect an item has, and a focus energy of a combo set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LgsUpdater
{
    public class Ingredient
    {
        public string Name { get; set; }
        public uint? FileId { get; set; }
        public int? Quantity { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ItemEffect
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class FocusEnergy
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ShardEnergyType Energy { get; set; }
        public int? Quantity { get; set; }
    }
}
