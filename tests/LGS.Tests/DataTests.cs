/*
 * The data records: enums in JSON by name, the hex id converter, the slot cap, item copies and the
 * shard casts.
 */
using System.Collections.Generic;
using LgsUpdater;
using Newtonsoft.Json;
using VoK.Sdk.Ddo.Enums;
using Xunit;

namespace LGS.Tests
{
    /// <summary>
    /// Checks how the data records meet JSON and each other: enum fields read and written by name,
    /// hexadecimal ids that need a 0x prefix, the slot cap kept by AddCraftingSlot, shallow item
    /// copies and casts between the two shard enums. Each test builds its records in memory, so no
    /// data file is needed.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void EnumsAreReadAndWrittenByName()
        {
            // The JSON holds names such as "Tier2" rather than numbers, so reading it proves the
            // converters on Tier, ShardPowers and the mods' BonusType and DamageFlags lists.
            CraftingEffect effect = JsonConvert.DeserializeObject<CraftingEffect>(
                "{\"Tier\":\"Tier2\",\"ShardPowers\":[\"Opposition\"],\"Mods\":[{\"BonusType\":\"Sacred\",\"DamageFlags\":[\"Cold\"]}]}");
            Assert.Equal(LGS_Tier.Tier2, effect.Tier);
            Assert.Equal(LGS_Shard_Power.Opposition, Assert.Single(effect.ShardPowers));
            Assert.Equal(BonusType.Sacred, effect.Mods[0].BonusType);
            Assert.Equal(DamageType.Cold, Assert.Single(effect.Mods[0].DamageFlags));
            Assert.Contains("\"Tier\":\"Tier2\"", JsonConvert.SerializeObject(effect));

            string item = JsonConvert.SerializeObject(new LegendaryItem { ShardGemType = LGS_GG_Gem_Type.Dominion });
            Assert.Contains("\"ShardGemType\":\"Dominion\"", item);
            Assert.Contains("\"Energy\":\"Fire\"", JsonConvert.SerializeObject(new LegendaryComponent { Energy = LGS_GG_Currency_Primal.Fire }));

            TreasureItem treasure = new TreasureItem { Tier = TreasureTier.Mythic, Traits = new List<TreasureTrait> { TreasureTrait.Unique }, Quantity = 5 };
            string json = JsonConvert.SerializeObject(treasure);
            Assert.Contains("\"Tier\":\"Mythic\"", json);
            Assert.Contains("\"Traits\":[\"Unique\"]", json);
            // Quantity is set to 5 here, yet the serialized text must not name it at all, so that
            // field stays out of the JSON.
            Assert.DoesNotContain("Quantity", json);
            Assert.Equal(TreasureTier.Mythic, JsonConvert.DeserializeObject<TreasureItem>(json).Tier);
        }

        [Fact]
        public void HexIdsRoundTripAndNeed0x()
        {
            HexUIntConverter converter = new HexUIntConverter();
            Assert.Equal("\"0xff\"", JsonConvert.SerializeObject(255u, converter));
            Assert.Equal(26u, JsonConvert.DeserializeObject<uint>("\"0x1a\"", converter));
            // Both bare hex without the prefix and a plain JSON number are refused, so "1a" is
            // never taken as decimal or as 26.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<uint>("\"1a\"", converter));
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<uint>("26", converter));
        }

        [Fact]
        public void DeviceKeepsAtMostItsSlotCountAndIgnoresNull()
        {
            CraftingDevice device = new CraftingDevice { Device_Num_Slots = 2 };
            // A null slot is skipped and does not use up one of the two places.
            device.AddCraftingSlot(null);
            device.AddCraftingSlot(new CraftingSlot { Name = "A" });
            device.AddCraftingSlot(new CraftingSlot { Name = "B" });
            device.AddCraftingSlot(new CraftingSlot { Name = "C" });
            // The third slot, C, is dropped because two slots already fill Device_Num_Slots; the
            // earliest slots added are the ones kept.
            Assert.Equal(new[] { "A", "B" }, device.CraftingSlots.ConvertAll(s => s.Name));
        }

        [Fact]
        public void CloneCopiesScalarsAndSharesIngredients()
        {
            LegendaryItem item = new LegendaryItem { Name = "Shard", RequiredAmount = 3, Tier = LGS_Tier.Tier3, FileId = 7, ShardEssenceType = LGS_GG_Currency_Element.Material, Ingredients = new List<LegendaryItem>() };
            LegendaryItem copy = (LegendaryItem)item.Clone();
            Assert.NotSame(item, copy);
            Assert.Equal(JsonConvert.SerializeObject(item), JsonConvert.SerializeObject(copy));
            // The copy's Ingredients list is the very same list as the original's, so an
            // ingredient added through the copy shows up in the original's list as well.
            copy.Ingredients.Add(new LegendaryItem());
            Assert.Single(item.Ingredients);
        }

        [Fact]
        public void ShardCastsKeepNames()
        {
            // Each cast keeps the member name, so Fire maps to Fire and Positive_Energy to
            // Positive_Energy across the two enums.
            Assert.Equal(ShardEnergyType.Fire, ShardPower.Fire.ToEnergyType());
            Assert.Equal(ShardEnergyType.Positive_Energy, ShardPower.Positive_Energy.ToEnergyType());
            Assert.Equal(ShardPower.Earth, ShardEnergyType.Earth.ToShardPower());
        }
    }
}
