/*
 * Stand-in for the game plug-in host's SDK, which can't be had here: the enums the plug-in's data
 * records use. Shard, tier and damage members follow the names in the plug-in's own files; the
 * others hold a few plain members.
 */
namespace VoK.Sdk.Enums
{
    public enum DdoProperty : uint { Strength = 1, Dexterity = 2, Constitution = 3, HitPoints = 4, SpellPoints = 5, ArmorClass = 6, Fortification = 7 }
}

namespace VoK.Sdk.Ddo.Enums
{
    public enum LGS_Tier { Tier1, Tier2, Tier3 }
    public enum LGS_GG_Currency_Primal { Earth, Water, Air, Fire, Negative_Energy, Positive_Energy }
    public enum LGS_GG_Currency_Element { Ethereal, Material }
    public enum LGS_GG_Gem_Type { Dominion, Escalation, Opposition }
    public enum LGS_Shard_Power { Earth, Water, Air, Fire, Negative_Energy, Positive_Energy, Ethereal, Material, Dominion, Escalation, Opposition }
    public enum SetBonus { None, Set }
    public enum PropertyOp { Add, Multiply, Set }
    public enum BonusType { Enhancement, Insight, Quality, Profane, Sacred }
    public enum EffectChannel { Equipment, Spell }
    public enum DamageType { Acid, Sonic, Fire, Electric, Cold, Good, Evil, Lawful, Chaotic, Magic, Force }
    public enum IngredientType { Raw, Manufactured }
    public enum WeenieType { Item, Weapon, Armor, Gem }
    public enum AugmentType { Colorless, Red, Blue, Yellow }
    public enum WeaponType { Sword, Axe, Bow, Staff }
    public enum TreasureTrait { Bound, Stackable, Unique }
}
