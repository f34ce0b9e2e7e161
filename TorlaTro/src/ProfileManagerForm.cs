/*
 * Shows the profile names from the settings' profile manager in a list box and lets the user
 * reorder, delete and add them. The selection handler copies the list box selection into
 * SelectedIndex and sets which buttons are enabled, and MoveItem and the delete handler read that
 * field. Reorders and deletes change only the list box until Save passes its items, in display
 * order, to UpdateProfileList; Cancel closes without doing so. Adding goes straight through
 * ScanSettings and then rebuilds the list from the manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorlaTro
{
    public partial class ProfileManagerForm : Form
    {
        /// <summary>
        /// Mirror of ProfileListBox.SelectedIndex, kept by the selection handler; -1 means nothing
        /// is selected.
        /// </summary>
        int SelectedIndex = 0;

        private ScanSettings scanSettings;

        public ProfileManagerForm(ScanSettings settings)
        {
            InitializeComponent();
            scanSettings = settings;

            AddProfilesToListBox();
            // Selecting index 0 fires the selection handler so the buttons start in the right
            // enabled state; with no profiles left the handler runs with nothing selected.
            if (ProfileListBox.Items.Count > 0)
                ProfileListBox.SelectedIndex = 0;
            else
                ProfileListBox_SelectedIndexChanged(ProfileListBox, EventArgs.Empty);
        }

        private void AddProfilesToListBox()
        {
            ProfileListBox.BeginUpdate();

            // Cleared first so a rebuild after Add replaces every row, including any reorder or
            // delete not yet saved, with the manager's current list.
            ProfileListBox.Items.Clear();
            foreach(string profile in scanSettings.GetProfileManager().Profiles)
            {
                ProfileListBox.Items.Add(profile);
            }

            ProfileListBox.EndUpdate();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Items are read in display order, so the on-screen order becomes the stored order.
            scanSettings.GetProfileManager().UpdateProfileList(ProfileListBox.Items.GetEnumerator());

            this.Close();
        }

        private void ProfileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndex = ProfileListBox.SelectedIndex;

            MoveUpButton.Enabled = true;
            MoveDownButton.Enabled = true;
            DeleteButton.Enabled = true;

            // Worked cases: with three items, index 2 disables only Move down; index 0 of a single
            // item disables both moves; -1 disables all three buttons.
            if (SelectedIndex <= 0)
                MoveUpButton.Enabled = false;
            if (SelectedIndex >= ProfileListBox.Items.Count - 1 || SelectedIndex < 0)
                MoveDownButton.Enabled = false;
            if (SelectedIndex < 0)
                DeleteButton.Enabled = false;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            InputModal modal = new InputModal();
            modal.SetQuestion("Enter the name of the new profile:");
            modal.TopLevel = true;
            modal.UserResponded += (object s, EventArgs ev) =>
            {
                ModalEventArgs mev = (ModalEventArgs)ev;
                // A null TextField ends the handler without creating a profile.
                if (mev.TextField == null)
                    return;

                Logger.WriteLine("Adding new profile '" + mev.TextField + "'", Logger.INFO);
                scanSettings.CreateAndSwitchToNewProfile(mev.TextField);
                AddProfilesToListBox();
            };
            modal.ShowDialog();
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            MoveItem(1);
        }

        // direction is either -1 (up) or 1 (down) and indicates the displacement of the selected item
        public void MoveItem(int direction)
        {
            // Computed before the item is removed, since removal can change the selection that
            // SelectedIndex follows. Example: the item at index 1 moved up gives newIndex 0.
            int newIndex = SelectedIndex + direction;

            ProfileListBox.BeginUpdate();
            
            object selected = ProfileListBox.SelectedItem;
            Logger.WriteLine("Moving profile item " + selected.ToString() + "to index " + newIndex.ToString(), Logger.INFO);
            ProfileListBox.Items.Remove(selected);
            ProfileListBox.Items.Insert(newIndex, selected);
            // Selecting the moved item fires the selection handler, which updates SelectedIndex
            // and the move buttons for the new position.
            ProfileListBox.SetSelected(newIndex, true);

            ProfileListBox.EndUpdate();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete profile '" + ProfileListBox.SelectedItem + "'", "Delete profile?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // Removes the row from the list box only; the stored profile list changes on Save.
                ProfileListBox.Items.RemoveAt(SelectedIndex);
                ProfileListBox.Update();
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
