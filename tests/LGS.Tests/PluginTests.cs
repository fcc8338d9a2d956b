/*
 * The plug-in as the host drives it: registration, lifecycle, the UI's images and sizes, and the
 * planner form built on the shipped data file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interface.Theme;
using LGS;
using VoK.Sdk;
using VoK.Sdk.Ddo.Models;
using Xunit;

namespace LGS.Tests
{
    /// <summary>
    /// Drives the plug-in as its host would: it is created, registered and initialized with the
    /// test assembly's folder as its data path, and then its planner form is worked through the
    /// same combo boxes and button a user clicks. The form tests rely on the data file found in
    /// that folder, and on its device, slot and effect names.
    /// </summary>
    public class PluginTests
    {
        private class GameDataProvider : IDdoGameDataProvider { }

        /// <summary>
        /// The form reads its data file from this folder, so the file has to be copied next to the
        /// test assembly.
        /// </summary>
        private static readonly string DataFolder = Path.GetDirectoryName(typeof(PluginTests).Assembly.Location);

        private static CraftingWizardPlugin StartPlugin()
        {
            CraftingWizardPlugin plugin = new CraftingWizardPlugin();
            plugin.Initialize(new GameDataProvider(), DataFolder);
            return plugin;
        }

        private static CraftingWizardForm StartForm() => (CraftingWizardForm)StartPlugin().GetPluginUI().UserInterfaceForm;

        /// <summary>
        /// ShowSlots adds a Label before each slot's box, so only the combo boxes are counted and
        /// index 0 is the first slot.
        /// </summary>
        private static ColorComboBox SlotBox(CraftingWizardForm form, int slot) => form.SlotPanel.Controls.OfType<ColorComboBox>().ElementAt(slot);

        [Fact]
        public void RegistersAndGivesItsUIOnlyAfterInitialize()
        {
            CraftingWizardPlugin plugin = new CraftingWizardPlugin();
            Assert.Equal("LGS", plugin.Name);
            Assert.Equal(GameId.DDONA, plugin.Game);
            Assert.Equal("5c6316ac-778a-4448-9f2d-c7044999f130", plugin.PluginId.ToString());
            Assert.NotEqual(plugin.PluginKey, new CraftingWizardPlugin().PluginKey);
            // GetPluginUI returns null until Initialize has run, because the form needs the data
            // path first.
            Assert.Null(plugin.GetPluginUI());

            plugin.Initialize(new GameDataProvider(), DataFolder);
            var ui = plugin.GetPluginUI();
            Form form = (Form)ui.UserInterfaceForm;
            Assert.Equal(16, ui.ToolbarImage.Width);
            Assert.Equal(1f, ui.FocusedOpacity);
            // The host sizes are taken from the form itself, so the UI's MinSize and InitialSize
            // match the form's MinimumSize and Size.
            Assert.Equal(form.MinimumSize.Width, ui.MinSize.Item1);
            Assert.Equal(form.MinimumSize.Height, ui.MinSize.Item2);
            Assert.Equal(form.Width, ui.InitialSize().Item1);
            Assert.Equal(form.Height, ui.InitialSize().Item2);
            plugin.Terminate();
        }

        [Fact]
        public void ResourceBitmapsLoad()
        {
            Assert.NotNull(CraftingWizard_Resources.dropdown_closed);
            Assert.NotNull(CraftingWizard_Resources.dropdown_open);
            Assert.NotNull(CraftingWizard_Resources.ToolbarIcon);
        }

        [Fact]
        public void PlannerShowsTheChosenEffectAndItsIngredients()
        {
            CraftingWizardForm form = StartForm();
            // Choosing the device fires ShowSlots, which rebuilds every slot box, so the boxes are
            // looked up only after this line.
            form.DeviceBox.SelectedIndex = 1;
            Assert.Equal("Greater Altar", form.DeviceBox.Text);

            ColorComboBox energy = SlotBox(form, 0);
            // Choosing an effect stores it in the slot's Item and calls ShowDetails, which fills
            // the details box and the tree below.
            energy.SelectedIndex = 0;

            Assert.Equal("Stone Skin", energy.Text);
            Assert.Contains("Greater Energy: Stone Skin", form.DetailsBox.Text);
            Assert.Contains("Skin as hard as granite.", form.DetailsBox.Text);
            Assert.Contains("  Fortification: 25", form.DetailsBox.Text);
            Assert.Contains("  Constitution: 2", form.DetailsBox.Text);

            // Exactly one legendary item shares this effect's FileId, and its ingredients nest
            // beneath it; a missing RequiredAmount is shown as x1.
            TreeNode shard = form.IngredientTree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Stone Skin Shard x1", shard.Text);
            Assert.Equal("Large Earth Focus x1", shard.Nodes[0].Text);
            Assert.Equal("Earth Dust x9", shard.Nodes[0].Nodes[0].Text);
            // The tree node holds the copy that carries the chosen device, while the record in the
            // form's Data stays without one.
            Assert.Same(form.DeviceBox.SelectedItem, ((LegendaryItem)shard.Tag).ParentDevice);
            Assert.Null(form.Data.Items.First(i => i.Name == "Stone Skin Shard").ParentDevice);
        }

        [Fact]
        public void FilterNarrowsTheSlotListsAndTheButtonTogglesIt()
        {
            CraftingWizardForm form = StartForm();
            // A control reports Visible as true only when its form is shown, so the form is opened
            // before the filter's visibility is checked.
            form.Show();
            Assert.Equal(new[] { "Earthen Ward", "Tidal Vigor" }, SlotBox(form, 0).Items.Cast<object>().Select(o => o.ToString()));

            form.FilterButton.PerformClick();
            Assert.True(form.FilterBox.Visible);

            // Setting SelectedItem fires ShowSlots again, so the slot boxes are rebuilt with only
            // the effects that have the Water shard power.
            form.FilterBox.SelectedItem = form.FilterBox.Items.Cast<FilterItem>().Single(f => f.Text == "Water");
            Assert.Equal(new[] { "Tidal Vigor" }, SlotBox(form, 0).Items.Cast<object>().Select(o => o.ToString()));
            // The second slot has no effect with Water among its shard powers, so its list is left
            // empty.
            Assert.Empty(SlotBox(form, 1).Items);

            form.FilterBox.SelectedItem = form.FilterBox.Items.Cast<FilterItem>().Single(f => f.Text == "Tier2");
            Assert.Empty(SlotBox(form, 0).Items);

            form.FilterButton.PerformClick();
            Assert.False(form.FilterBox.Visible);
            form.Close();
        }
    }
}
