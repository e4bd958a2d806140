/*
 * Checks the store dialog from the outside. Stores added through its fields are written at once
 * into Settings.Default.SavedStoresJson in name order, with their keys encrypted. Empty fields and
 * duplicates are refused, deletion needs a selection and a Yes, and the main window refills its
 * list when the dialog closes. The answer given to Dialogs decides whether a duplicate Client ID
 * is still added or a deletion goes ahead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using OzonInternalLabelPrinter;
using SKLADm.Properties;
using Xunit;

namespace SKLADm.Tests
{
    /// <summary>The store dialog adds and deletes stores and saves the list at once.</summary>
    public class ManageStoresTests
    {
        /// <summary>
        /// Newtonsoft gives null for an empty string, so Saved() returns null while nothing has
        /// been saved yet.
        /// </summary>
        private static List<OzonStore> Saved() => JsonConvert.DeserializeObject<List<OzonStore>>(Settings.Default.SavedStoresJson);

        [Fact]
        public void AddedStoresAreSavedInNameOrderWithEncryptedKeysThatTheMainWindowReads()
        {
            using (FormManageStores manager = Ui.OpenEmptyStoreDialog())
            {
                Ui.AddStore(manager, "Бета", "2", "key-beta");
                Ui.AddStore(manager, "Альфа", "1", "key-alpha");
            }

            // Reload reads the list back from what Save() wrote.
            Settings.Default.Reload();
            List<OzonStore> saved = Saved();
            // Бета was added before Альфа, yet Альфа is saved first, so the saved list is sorted
            // by name rather than kept in the order stores were added.
            Assert.Equal(new[] { "Альфа", "Бета" }, saved.Select(s => s.StoreName));
            // The plain key must not appear anywhere in the saved JSON.
            Assert.DoesNotContain("key-alpha", Settings.Default.SavedStoresJson);
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (var form = new Form1())
            {
                Assert.Equal(new[] { "Альфа", "Бета" }, Ui.Stores(form));
                // The main window's DecryptApiKey must turn the key written by the dialog back
                // into "key-alpha", so both forms use the same encryption.
                Assert.Equal("key-alpha", Ui.Call(form, "DecryptApiKey", saved[0].EncryptedApiKey));
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void AnEmptyFieldOrADuplicateIsRefused()
        {
            using (var dialogs = new Dialogs(DialogResult.No))
            using (FormManageStores manager = Ui.OpenEmptyStoreDialog())
            {
                // A blank Api-Key is refused, and nothing is written.
                Ui.AddStore(manager, "Альфа", "1", "");
                Assert.Null(Saved());
                Ui.AddStore(manager, "Альфа", "1", "key");
                // "альфа" is refused as a duplicate of "Альфа", so name comparison ignores letter
                // case.
                Ui.AddStore(manager, "альфа", "2", "key");
                // A duplicate Client ID asks first; the answer here is No.
                Ui.AddStore(manager, "Бета", "1", "key");

                // Бета is missing because the Client ID warning was answered with No. The three
                // dialogs are the empty field, the duplicate name and the duplicate Client ID.
                Assert.Equal(new[] { "Альфа" }, Saved().Select(s => s.StoreName));
                Assert.Equal(new[]
                {
                    "Ошибка: Пожалуйста, заполните все поля: Название, Client ID, Api-Key.",
                    "Ошибка: Магазин с таким названием уже существует.",
                    "Предупреждение: Магазин с таким Client ID уже существует. Все равно добавить?",
                }, dialogs.Shown);
            }
        }

        [Fact]
        public void DeletingTheSelectedStoreAfterConfirmationRemovesItFromTheSavedList()
        {
            using (var dialogs = new Dialogs(DialogResult.Yes))
            using (FormManageStores manager = Ui.OpenEmptyStoreDialog())
            {
                Ui.AddStore(manager, "Альфа", "1", "key-alpha");
                Ui.AddStore(manager, "Бета", "2", "key-beta");
                ListBox stores = Ui.Get<ListBox>(manager, "lstStores");

                // With nothing selected, the click only shows an information message and deletes
                // nothing.
                Ui.Click(manager, "btnDeleteStore");
                Assert.Equal("Информация: Выберите магазин для удаления из списка.", dialogs.Shown.Single());

                // Index 0 is Альфа, the first in name order, so after the Yes only Бета remains in
                // both the setting and the list box.
                stores.SelectedIndex = 0;
                Ui.Click(manager, "btnDeleteStore");
                Assert.Equal(new[] { "Бета" }, Saved().Select(s => s.StoreName));
                Assert.Equal(new[] { "Бета" }, stores.Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        [Fact]
        public void TheMainWindowReloadsItsStoresWhenTheDialogCloses()
        {
            // Starting empty leaves the main window's store list and article box disabled when it
            // is shown.
            Settings.Default.SavedStoresJson = "";
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (var form = new Form1())
            {
                form.Show();
                // The setting the dialog saves into, changed while the window already shows its list.
                Settings.Default.SavedStoresJson = JsonConvert.SerializeObject(new[] { new OzonStore("Склад", "1", "") });
                // The store dialog opens modally, and Dialogs closes it with OK on its next tick.
                // The window must then show the setting changed above, not the empty list it read
                // when it started.
                Ui.Click(form, "btnManageStores");

                Assert.Equal(new[] { "Склад" }, Ui.Stores(form));
                Assert.True(Ui.Enabled(form, "txtOfferId"));
            }
        }
    }
}
