/*
 * Keeps a list of store records (name, client ID, API key) in a user setting as JSON and lets the
 * user add and delete entries through a dialog. The constructor builds the controls, then
 * LoadStoresToListBox reads the setting into _stores, sorts it by name and fills the list box.
 * Adding checks the three fields, encrypts the key with Windows DPAPI for the current user and
 * keeps only the Base64 ciphertext. Each add or delete rewrites the whole sorted list to settings
 * and rebuilds the list box, and each list box item carries its record in Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using Newtonsoft.Json;
using SKLADm.Properties;

namespace OzonInternalLabelPrinter
{
    public class FormManageStores : MaterialForm
    {
        #region UI Elements

        private MaterialListBox lstStores;
        private GroupBox groupBox1;
        private MaterialButton btnAddStore;
        private MaterialTextBox txtEditApiKey;
        private MaterialTextBox txtEditClientId;
        private MaterialTextBox txtStoreName;
        private MaterialButton btnDeleteStore;
        private MaterialButton btnClose;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Fields and Constructor

        /// <summary>
        /// The in-memory copy of the saved list, kept sorted by StoreName; load and save both
        /// replace it with a new list, so other code should not hold on to an earlier reference.
        /// </summary>
        private List<OzonStore> _stores;
        // Additional entropy for ProtectedData; previously encrypted keys become unreadable if it changes.
        private static readonly byte[] s_entropy = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };


        public FormManageStores()
        {
            InitializeComponent();
            MaterialSkinManager materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            // Must come after InitializeComponent, because loading fills lstStores, which exists
            // only once the designer code has created it.
            LoadStoresToListBox();
        }

        #endregion

        #region Helper Methods

        // --- Encryption using ProtectedData with Entropy ---
        private string EncryptApiKey(string apiKey)
        {
            // Empty input gives an empty string rather than null, so it stays distinct from the
            // null that marks a failed encryption; btnAddStore_Click never calls this with an
            // empty key.
            if (string.IsNullOrEmpty(apiKey)) return string.Empty;

            try
            {
                byte[] dataToEncrypt = Encoding.UTF8.GetBytes(apiKey);
                // Pass the entropy when encrypting
                byte[] encryptedData = ProtectedData.Protect(dataToEncrypt, s_entropy, DataProtectionScope.CurrentUser);
                // DPAPI output is binary, so Base64 turns it into text that fits in a JSON string;
                // reading it back needs Convert.FromBase64String and ProtectedData.Unprotect with
                // the same entropy, under the same Windows user.
                return Convert.ToBase64String(encryptedData);
            }
            catch (Exception ex)
            {
                MaterialMessageBox.Show(this, $"Ошибка шифрования ключа: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Null tells the caller to abort; the error has already been shown to the user
                // here.
                return null;
            }
        }

        private void LoadStoresToListBox()
        {
            string jsonStores = Settings.Default.SavedStoresJson;
            _stores = new List<OzonStore>();

            if (!string.IsNullOrEmpty(jsonStores))
            {
                try
                {
                    // A JSON literal null deserializes to null, so the ?? keeps _stores non-null;
                    // unreadable JSON falls to the catch and starts an empty list, which the next
                    // save writes over the stored text.
                    _stores = JsonConvert.DeserializeObject<List<OzonStore>>(jsonStores) ?? new List<OzonStore>();
                }
                catch (Exception ex)
                {
                    MaterialMessageBox.Show(this, $"Ошибка загрузки списка магазинов: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _stores = new List<OzonStore>();
                }
            }
            // Uses the default culture-aware string comparer, so for example "beta" and "Alpha"
            // come out as Alpha, then beta.
            _stores = _stores.OrderBy(s => s.StoreName).ToList();
            UpdateListBox();
        }

        private void SaveStores()
        {
            try
            {
                _stores = _stores.OrderBy(s => s.StoreName).ToList(); // Ensure order before saving
                string jsonStores = JsonConvert.SerializeObject(_stores, Formatting.Indented);
                Settings.Default.SavedStoresJson = jsonStores;
                // A failed save is only reported, so after it the in-memory list can differ from
                // what is stored.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                MaterialMessageBox.Show(this, $"Ошибка сохранения списка магазинов: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UpdateListBox()
        {
            lstStores.Items.Clear();
            if (_stores != null)
            {
                foreach (var store in _stores)
                {
                    // The record itself goes into Tag so that delete can remove that exact
                    // instance from _stores by reference rather than by name.
                    lstStores.Items.Add(new MaterialListBoxItem(store.StoreName) { Tag = store });
                }
            }
        }

        #endregion

        #region Event Handlers

        private void btnAddStore_Click(object sender, EventArgs e)
        {
            // Name and client ID are trimmed, but the key is used exactly as typed, including any
            // surrounding spaces.
            string storeName = txtStoreName.Text.Trim();
            string clientId = txtEditClientId.Text.Trim();
            string plainApiKey = txtEditApiKey.Text; // Keep the plain key temporarily

            if (string.IsNullOrEmpty(storeName) || string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(plainApiKey))
            {
                MaterialMessageBox.Show(this, "Пожалуйста, заполните все поля: Название, Client ID, Api-Key.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Names must be unique ignoring case, so "Shop" blocks "shop"; a repeated client ID is
            // allowed once the user confirms.
            if (_stores.Any(s => s.StoreName.Equals(storeName, StringComparison.OrdinalIgnoreCase)))
            {
                MaterialMessageBox.Show(this, "Магазин с таким названием уже существует.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_stores.Any(s => s.ClientId.Equals(clientId, StringComparison.OrdinalIgnoreCase)))
            {
                if (MaterialMessageBox.Show(this, "Магазин с таким Client ID уже существует. Все равно добавить?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            // --- Encrypt the key AFTER validation ---
            string encryptedApiKey = EncryptApiKey(plainApiKey);
            if (encryptedApiKey == null) return; // Encryption failed

            OzonStore newStore = new OzonStore(storeName, clientId, encryptedApiKey);
            // The new record is appended at the end; SaveStores sorts _stores before UpdateListBox
            // reads it, and that call order is what keeps the list box sorted.
            _stores.Add(newStore);
            SaveStores();
            UpdateListBox();

            txtStoreName.Clear();
            txtEditClientId.Clear();
            txtEditApiKey.Clear(); // Clear the plain text box afterwards
            txtStoreName.Focus();
        }

        private void btnDeleteStore_Click(object sender, EventArgs e)
        {
            // The pattern match sends both "nothing selected" and "item without a store in Tag" to
            // the information message.
            if (lstStores.SelectedItem is MaterialListBoxItem selectedItem && selectedItem.Tag is OzonStore selectedStore)
            {
                DialogResult confirmation = MaterialMessageBox.Show(this, $"Вы уверены, что хотите удалить магазин '{selectedStore.StoreName}'?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (confirmation == DialogResult.Yes)
                {
                    _stores.Remove(selectedStore);
                    SaveStores();
                    UpdateListBox();
                }
            }
            else
            {
                MaterialMessageBox.Show(this, "Выберите магазин для удаления из списка.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Replaces the Cancel result assigned to btnClose in the designer, so the caller sees
            // OK after closing with this button.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstStores = new MaterialSkin.Controls.MaterialListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAddStore = new MaterialSkin.Controls.MaterialButton();
            this.txtEditApiKey = new MaterialSkin.Controls.MaterialTextBox();
            this.txtEditClientId = new MaterialSkin.Controls.MaterialTextBox();
            this.txtStoreName = new MaterialSkin.Controls.MaterialTextBox();
            this.btnDeleteStore = new MaterialSkin.Controls.MaterialButton();
            this.btnClose = new MaterialSkin.Controls.MaterialButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstStores
            // 
            this.lstStores.BackColor = System.Drawing.Color.White;
            this.lstStores.BorderColor = System.Drawing.Color.LightGray;
            this.lstStores.Depth = 0;
            this.lstStores.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lstStores.Location = new System.Drawing.Point(17, 77);
            this.lstStores.MouseState = MaterialSkin.MouseState.HOVER;
            this.lstStores.Name = "lstStores";
            this.lstStores.SelectedIndex = -1;
            this.lstStores.SelectedItem = null;
            this.lstStores.Size = new System.Drawing.Size(220, 231);
            this.lstStores.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddStore);
            this.groupBox1.Controls.Add(this.txtEditApiKey);
            this.groupBox1.Controls.Add(this.txtEditClientId);
            this.groupBox1.Controls.Add(this.txtStoreName);
            this.groupBox1.Location = new System.Drawing.Point(258, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(313, 231);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Добавить/Редактировать магазин";
            // 
            // btnAddStore
            // 
            this.btnAddStore.AutoSize = false;
            this.btnAddStore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddStore.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.btnAddStore.Depth = 0;
            this.btnAddStore.HighEmphasis = true;
            this.btnAddStore.Icon = null;
            this.btnAddStore.Location = new System.Drawing.Point(188, 186);
            this.btnAddStore.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnAddStore.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnAddStore.Name = "btnAddStore";
            this.btnAddStore.NoAccentTextColor = System.Drawing.Color.Empty;
            this.btnAddStore.Size = new System.Drawing.Size(115, 36);
            this.btnAddStore.TabIndex = 3;
            this.btnAddStore.Text = "Добавить";
            this.btnAddStore.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.btnAddStore.UseAccentColor = false;
            this.btnAddStore.UseVisualStyleBackColor = true;
            this.btnAddStore.Click += new System.EventHandler(this.btnAddStore_Click);
            // 
            // txtEditApiKey
            // 
            this.txtEditApiKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtEditApiKey.AnimateReadOnly = false;
            this.txtEditApiKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEditApiKey.Depth = 0;
            this.txtEditApiKey.Font = new System.Drawing.Font("Roboto", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEditApiKey.Hint = "Api-Key";
            this.txtEditApiKey.LeadingIcon = null;
            this.txtEditApiKey.Location = new System.Drawing.Point(15, 130);
            this.txtEditApiKey.MaxLength = 200; // Api keys can be longer
            this.txtEditApiKey.MouseState = MaterialSkin.MouseState.OUT;
            this.txtEditApiKey.Multiline = false;
            this.txtEditApiKey.Name = "txtEditApiKey";
            this.txtEditApiKey.Password = true;
            this.txtEditApiKey.Size = new System.Drawing.Size(288, 50);
            this.txtEditApiKey.TabIndex = 2;
            this.txtEditApiKey.Text = "";
            this.txtEditApiKey.TrailingIcon = null;
            // 
            // txtEditClientId
            // 
            this.txtEditClientId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtEditClientId.AnimateReadOnly = false;
            this.txtEditClientId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEditClientId.Depth = 0;
            this.txtEditClientId.Font = new System.Drawing.Font("Roboto", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEditClientId.Hint = "Client ID";
            this.txtEditClientId.LeadingIcon = null;
            this.txtEditClientId.Location = new System.Drawing.Point(15, 78);
            this.txtEditClientId.MaxLength = 50;
            this.txtEditClientId.MouseState = MaterialSkin.MouseState.OUT;
            this.txtEditClientId.Multiline = false;
            this.txtEditClientId.Name = "txtEditClientId";
            this.txtEditClientId.Size = new System.Drawing.Size(288, 50);
            this.txtEditClientId.TabIndex = 1;
            this.txtEditClientId.Text = "";
            this.txtEditClientId.TrailingIcon = null;
            // 
            // txtStoreName
            // 
            this.txtStoreName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtStoreName.AnimateReadOnly = false;
            this.txtStoreName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStoreName.Depth = 0;
            this.txtStoreName.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtStoreName.Hint = "Название магазина";
            this.txtStoreName.LeadingIcon = null;
            this.txtStoreName.Location = new System.Drawing.Point(15, 26);
            this.txtStoreName.MaxLength = 50;
            this.txtStoreName.MouseState = MaterialSkin.MouseState.OUT;
            this.txtStoreName.Multiline = false;
            this.txtStoreName.Name = "txtStoreName";
            this.txtStoreName.Size = new System.Drawing.Size(288, 50);
            this.txtStoreName.TabIndex = 0;
            this.txtStoreName.Text = "";
            this.txtStoreName.TrailingIcon = null;
            // 
            // btnDeleteStore
            // 
            this.btnDeleteStore.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDeleteStore.AutoSize = false;
            this.btnDeleteStore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeleteStore.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.btnDeleteStore.Depth = 0;
            this.btnDeleteStore.HighEmphasis = false;
            this.btnDeleteStore.Icon = null;
            this.btnDeleteStore.Location = new System.Drawing.Point(17, 317);
            this.btnDeleteStore.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnDeleteStore.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnDeleteStore.Name = "btnDeleteStore";
            this.btnDeleteStore.NoAccentTextColor = System.Drawing.Color.Empty;
            this.btnDeleteStore.Size = new System.Drawing.Size(220, 36);
            this.btnDeleteStore.TabIndex = 3;
            this.btnDeleteStore.Text = "Удалить выбранный";
            this.btnDeleteStore.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Outlined;
            this.btnDeleteStore.UseAccentColor = false;
            this.btnDeleteStore.UseVisualStyleBackColor = true;
            this.btnDeleteStore.Click += new System.EventHandler(this.btnDeleteStore_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.AutoSize = false;
            this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.btnClose.Depth = 0;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.HighEmphasis = true;
            this.btnClose.Icon = null;
            this.btnClose.Location = new System.Drawing.Point(471, 317);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnClose.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnClose.Name = "btnClose";
            this.btnClose.NoAccentTextColor = System.Drawing.Color.Empty;
            this.btnClose.Size = new System.Drawing.Size(100, 36);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Закрыть";
            this.btnClose.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.btnClose.UseAccentColor = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormManageStores
            // 
            this.AcceptButton = this.btnAddStore;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(588, 368);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDeleteStore);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lstStores);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormManageStores";
            this.Padding = new System.Windows.Forms.Padding(3, 64, 3, 3);
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Управление магазинами Ozon";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Plain data record that Json.NET writes and reads; the public setters and parameterless
    /// constructor let it be rebuilt from the saved setting.
    /// </summary>
    [Serializable]
    public class OzonStore
    {
        public string StoreName { get; set; }
        public string ClientId { get; set; }
        public string EncryptedApiKey { get; set; } // Store the encrypted version

        // Constructor
        public OzonStore(string name, string clientId, string encryptedKey)
        {
            StoreName = name;
            ClientId = clientId;
            EncryptedApiKey = encryptedKey;
        }

        // Parameterless constructor needed for deserialization
        public OzonStore() { }

        // Helper for display in ListBox
        public override string ToString()
        {
            // Falls back to a fixed label when the name is null; the list box items are built from
            // StoreName directly and do not use this.
            return StoreName ?? "Без имени";
        }
    }
}
