/*
 * The planner's one screen. It reads the devices, effects and legendary items from the data file
 * in the plug-in's data folder, lists the devices, and for the chosen device one list per slot of
 * the effects whose Parent is that slot, narrowed by the filter. The chosen effects' descriptions
 * and modifications are shown, and below them the legendary items that craft each effect (same
 * FileId) with their ingredient trees.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interface.Theme;
using Newtonsoft.Json;
using VoK.Sdk.Ddo.Enums;
using VoK.Sdk.Ddo.Models;
using VoK.Sdk.Enums;

namespace LGS
{
    /// <summary>
    /// The records of the data file.
    /// </summary>
    internal class CraftingWizardData
    {
        public List<CraftingDevice> Devices { get; set; }
        public List<CraftingEffect> Effects { get; set; }
        public List<LegendaryItem> Items { get; set; }
    }

    public class CraftingWizardForm : Form
    {
        internal const string DataFileName = "LGS.json";

        internal readonly CraftingWizardData Data;

        internal readonly ColorComboBox DeviceBox = new ColorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 200 };
        internal readonly Button FilterButton = new Button { Image = CraftingWizard_Resources.dropdown_closed, Text = "Filter", TextImageRelation = TextImageRelation.TextBeforeImage, AutoSize = true };
        internal readonly ColorComboBox FilterBox = new ColorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150, Visible = false };
        internal readonly FlowLayoutPanel SlotPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        internal readonly TextBox DetailsBox = new TextBox { Dock = DockStyle.Top, Height = 150, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        internal readonly TreeView IngredientTree = new TreeView { Dock = DockStyle.Fill };

        public CraftingWizardForm(CraftingWizardPlugin plugin, IDdoGameDataProvider dataProvider)
        {
            Data = JsonConvert.DeserializeObject<CraftingWizardData>(File.ReadAllText(Path.Combine(plugin.DataPath, DataFileName)));

            // The file's slots are added again through AddCraftingSlot, so each device keeps at
            // most Device_Num_Slots of them.
            foreach (CraftingDevice device in Data.Devices)
            {
                List<CraftingSlot> slots = device.CraftingSlots;
                device.CraftingSlots = new List<CraftingSlot>();
                slots.ForEach(device.AddCraftingSlot);
            }

            // A modification's Name is the DdoProperty it changes; ModSource is not in the JSON.
            foreach (EffectModification mod in Data.Effects.SelectMany(e => e.Mods))
            {
                mod.ModSource = (uint)(DdoProperty)Enum.Parse(typeof(DdoProperty), mod.Name);
            }

            Text = plugin.Description;
            MinimumSize = new Size(420, 480);
            Size = new Size(520, 640);

            FilterBox.Items.Add(new FilterItem("All", FilterCategory.All));
            foreach (LGS_Tier tier in Data.Effects.Where(e => e.Tier.HasValue).Select(e => e.Tier.Value).Distinct())
            {
                FilterBox.Items.Add(new FilterItem(tier.ToString(), FilterCategory.Tier, tier));
            }
            foreach (LGS_Shard_Power power in Data.Effects.Where(e => e.ShardPowers != null).SelectMany(e => e.ShardPowers).Distinct())
            {
                FilterBox.Items.Add(new FilterItem(power.ToString(), FilterCategory.ShardPower, power));
            }
            FilterBox.SelectedIndex = 0;
            FilterBox.SelectedIndexChanged += (s, e) => ShowSlots();
            FilterButton.Click += (s, e) =>
            {
                FilterBox.Visible = !FilterBox.Visible;
                FilterButton.Image = FilterBox.Visible ? CraftingWizard_Resources.dropdown_open : CraftingWizard_Resources.dropdown_closed;
            };

            DeviceBox.Items.AddRange(Data.Devices.ToArray());
            DeviceBox.SelectedIndexChanged += (s, e) => ShowSlots();

            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { DeviceBox, FilterButton, FilterBox });
            Controls.AddRange(new Control[] { IngredientTree, DetailsBox, SlotPanel, top });

            if (DeviceBox.Items.Count > 0)
            {
                DeviceBox.SelectedIndex = 0;
            }
        }

        private CraftingDevice Device => DeviceBox.SelectedItem as CraftingDevice;

        private IEnumerable<CraftingSlot> Slots => Device?.CraftingSlots ?? Enumerable.Empty<CraftingSlot>();

        private bool Matches(CraftingEffect effect)
        {
            FilterItem filter = (FilterItem)FilterBox.SelectedItem;
            switch (filter.FilterType)
            {
                case FilterCategory.Tier:
                    return Equals(effect.Tier, filter.Value);
                case FilterCategory.ShardPower:
                    return effect.ShardPowers?.Contains((LGS_Shard_Power)filter.Value) == true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Lists the chosen device's slots, each with the effects it can take that pass the filter.
        /// </summary>
        private void ShowSlots()
        {
            SlotPanel.Controls.Clear();
            foreach (CraftingSlot slot in Slots)
            {
                ColorComboBox box = new ColorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
                foreach (CraftingEffect effect in Data.Effects.Where(e => e.Parent == slot.Name && Matches(e)))
                {
                    int index = box.Items.Add(new CraftingEffectItem { Effect = effect });
                    if ((slot.Item as CraftingEffectItem)?.Effect == effect)
                    {
                        box.SelectedIndex = index;
                    }
                }
                box.SelectedIndexChanged += (s, e) =>
                {
                    slot.Item = (CraftingItem)box.SelectedItem;
                    ShowDetails();
                };
                SlotPanel.Controls.Add(new Label { Text = slot.Name, AutoSize = true });
                SlotPanel.Controls.Add(box);
            }
            ShowDetails();
        }

        /// <summary>
        /// Shows the chosen effects' descriptions and modifications, and the items that craft them.
        /// </summary>
        private void ShowDetails()
        {
            List<string> lines = new List<string>();
            IngredientTree.Nodes.Clear();
            foreach (CraftingSlot slot in Slots)
            {
                CraftingEffect effect = (slot.Item as CraftingEffectItem)?.Effect;
                if (effect == null)
                {
                    continue;
                }
                lines.Add($"{slot.Name}: {effect.Name}");
                lines.Add(effect.Description);
                lines.AddRange(effect.Mods.Select(m => $"  {m}: {m.Value}"));
                foreach (LegendaryItem item in Data.Items.Where(i => i.FileId == effect.FileId))
                {
                    // A copy, so that the data file's record keeps no device.
                    LegendaryItem copy = (LegendaryItem)item.Clone();
                    copy.ParentDevice = Device;
                    AddNode(IngredientTree.Nodes, copy);
                }
            }
            DetailsBox.Text = string.Join(Environment.NewLine, lines);
            IngredientTree.ExpandAll();
        }

        private static void AddNode(TreeNodeCollection nodes, LegendaryItem item)
        {
            TreeNode node = nodes.Add($"{item.Name} x{item.RequiredAmount ?? 1}");
            node.Tag = item;
            foreach (LegendaryItem ingredient in item.Ingredients ?? new List<LegendaryItem>())
            {
                AddNode(node.Nodes, ingredient);
            }
        }
    }
}
