using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks; // Обязательно для async/await
using System.Windows.Forms;
// Убедитесь, что эти using присутствуют и MaterialSkin установлен через NuGet
using MaterialSkin;
using MaterialSkin.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZXing;
using ZXing.Windows.Compatibility;

// ВАЖНО: Убедитесь, что пространство имен соответствует имени вашего проекта
namespace OzonInternalLabelPrinter
{
    public partial class Form1 : MaterialForm
    {
        #region Fields and Constructor

        private HttpClient _httpClient;
        /// <summary>
        /// Product state. ResetProductData nulls these fields, and the three print checks treat
        /// null, empty or a barcode of "N/A" as nothing to print.
        /// </summary>
        private string _currentProductName;
        private string _currentSku;
        private string _currentBarcode;
        private List<OzonStore> _availableStores;
        /// <summary>
        /// One document is shared by the page-setup dialog, the print dialog and printing, so
        /// paper, margins and printer chosen once stay in effect for the whole session.
        /// </summary>
        private PrintDocument _printDocForSetup;

        // Энтропия для защиты API ключа через DPAPI
        private static readonly byte[] s_entropy = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Инициализирует новый экземпляр класса Form1.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            InitializeHttpClient();

            // Инициализация PrintDocument здесь гарантирует, что он не null при первом доступе из диалогов
            _printDocForSetup = new PrintDocument();
            // Subscribed once here; every Print() call on this document raises it, whichever
            // dialog configured the document.
            _printDocForSetup.PrintPage += new PrintPageEventHandler(pd_PrintPage); // Привязываем обработчик

            // Must run after _printDocForSetup is created: TrySetDefaultPrinterForDocument writes
            // to it, and setting SelectedIndex raises handlers that reset the product data.
            LoadStoresToComboBox(); // Загружаем магазины сразу при старте
        }

        /// <summary>
        /// Инициализирует HttpClient для запросов к API Ozon.
        /// </summary>
        private void InitializeHttpClient()
        {
            _httpClient = new HttpClient { BaseAddress = new Uri(SKLADm.Properties.Settings.Default.OzonApiBaseUrl) };
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        #endregion

        #region Helper Methods (Decryption)

        /// <summary>
        /// Дешифрует API ключ с использованием DPAPI.
        /// </summary>
        /// <param name="encryptedKeyBase64">Зашифрованный ключ в формате Base64.</param>
        /// <returns>Дешифрованный ключ или null в случае ошибки.</returns>
        private string? DecryptApiKey(string encryptedKeyBase64)
        {
            // An empty stored key returns an empty string, not null, so the caller goes on and
            // sends an empty Api-Key. Only null stops the request.
            if (string.IsNullOrEmpty(encryptedKeyBase64))
                return string.Empty; // Возвращаем пустую строку, если ключа нет

            try
            {
                byte[] encryptedData = System.Convert.FromBase64String(encryptedKeyBase64);
                // CurrentUser scope and this entropy must match those used when the key was
                // protected; otherwise Unprotect throws and the catch returns null.
                byte[] decryptedData = ProtectedData.Unprotect(encryptedData, s_entropy, DataProtectionScope.CurrentUser);
                return System.Text.Encoding.UTF8.GetString(decryptedData);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"Ошибка дешифрования ключа: {ex.Message}");
                // cmbStores.Text names the store in the message, so this assumes the failing key
                // belongs to the selected store.
                MessageBox.Show($"Не удалось дешифровать Api-Key для магазина '{cmbStores.Text}'. Возможно, настройки повреждены или созданы под другим пользователем.\n\nОшибка: {ex.Message}", "Ошибка ключа", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null; // Возвращаем null в случае ошибки
            }
        }

        #endregion

        #region Store Management and UI Logic

        /// <summary>
        /// Загружает список магазинов из настроек в ComboBox.
        /// </summary>
        private void LoadStoresToComboBox()
        {
            string json = SKLADm.Properties.Settings.Default.SavedStoresJson;
            _availableStores = new List<OzonStore>();

            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    // The ?? covers stored JSON that is literally null.
                    _availableStores = JsonConvert.DeserializeObject<List<OzonStore>>(json) ?? new List<OzonStore>();
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Ошибка загрузки списка магазинов: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _availableStores = new List<OzonStore>();
                }
            }

            // Clearing first forces the ComboBox to rebind. Each assignment can raise
            // SelectedIndexChanged, which resets the product data.
            cmbStores.DataSource = null; // Сброс DataSource перед перезагрузкой
            cmbStores.DataSource = _availableStores;
            cmbStores.DisplayMember = "StoreName"; // Отображаем имя магазина

            // Включаем/выключаем элементы управления в зависимости от наличия магазинов
            bool hasStores = _availableStores.Any();
            cmbStores.Enabled = hasStores;
            txtOfferId.Enabled = hasStores;
            btnPageSetup.Enabled = hasStores; // Кнопка настройки принтера тоже зависит от наличия магазина

            if (hasStores)
            {
                cmbStores.SelectedIndex = 0; // Выбираем первый магазин по умолчанию
                // Пытаемся установить принтер по умолчанию для PrintDocument при первом запуске
                TrySetDefaultPrinterForDocument();
            }
            else
            {
                cmbStores.SelectedIndex = -1; // Сбрасываем выбор, если магазинов нет
            }

            // Setting DataSource does not raise TextChanged, so the Get Data button state is
            // refreshed by hand.
            ResetProductData(); // Сбросить данные товара, т.к. магазин мог измениться
            // Также вызываем обновление состояния кнопок после загрузки/сброса
            txtOfferId_TextChanged(txtOfferId, EventArgs.Empty);
        }


        /// <summary>
        /// Пытаемся установить принтер по умолчанию для нашего PrintDocument при первом запуске.
        /// </summary>
        private void TrySetDefaultPrinterForDocument()
        {
            string preferredPrinterName = "Xprinter XP-365B";
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                // Only an exact, case-insensitive name match is used. With no match, the document
                // keeps the Windows default printer.
                if (printerName.Equals(preferredPrinterName, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        _printDocForSetup.PrinterSettings.PrinterName = printerName;
                        Debug.WriteLine($"Принтер по умолчанию '{printerName}' установлен для PrintDocument.");
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine($"Ошибка установки принтера по умолчанию '{printerName}': {ex.Message}");
                    }
                    return; // Выходим после первого найденного совпадения
                }
            }
            Debug.WriteLine($"Принтер по умолчанию '{preferredPrinterName}' не найден.");
        }


        private void btnManageStores_Click(object? sender, EventArgs e)
        {
            using (var manageForm = new FormManageStores())
            {
                manageForm.ShowDialog(this);
                // Reloads even when the dialog was cancelled, and selects the first store again.
                LoadStoresToComboBox(); // Перезагружаем после закрытия управления
            }
        }

        private void cmbStores_SelectedIndexChanged(object? sender, EventArgs e)
        {
            ResetProductData(); // Сбрасываем данные товара при смене магазина
            txtOfferId_TextChanged(txtOfferId, EventArgs.Empty); // Немедленно обновим состояние кнопки GetData
        }

        private void txtOfferId_TextChanged(object? sender, EventArgs e)
        {
            // Включаем кнопку "Получить данные" только если выбран магазин И введен артикул
            btnGetData.Enabled = cmbStores.SelectedItem != null && !string.IsNullOrEmpty(txtOfferId.Text.Trim());
            // Если артикул пустой, сразу сбрасываем данные товара
            if (string.IsNullOrEmpty(txtOfferId.Text.Trim()))
            {
                ResetProductData();
            }
        }

        private void btnPageSetup_Click(object? sender, EventArgs e)
        {
            // Убеждаемся, что текущий принтер в нашем документе валидный, или сбрасываем на принтер по умолчанию
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(_printDocForSetup.PrinterSettings.PrinterName))
            {
                try { _printDocForSetup.PrinterSettings = new PrinterSettings(); Debug.WriteLine("Текущий принтер в PrintDocument был недоступен, сброшен на принтер по умолчанию Windows."); }
                catch { /* Ignore if cannot reset */ }
            }

            pageSetupDialog1.Document = _printDocForSetup;
            // Устанавливаем желаемые настройки для диалога
            pageSetupDialog1.MinMargins = new Margins(0, 0, 0, 0); // Нулевые отступы
            pageSetupDialog1.AllowMargins = true;
            pageSetupDialog1.AllowOrientation = false; // Ориентация обычно портретная для этикеток
            pageSetupDialog1.AllowPaper = true;
            pageSetupDialog1.AllowPrinter = true; // Разрешаем выбор принтера

            DialogResult result = pageSetupDialog1.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // Настройки применены к _printDocForSetup.PageSettings и _printDocForSetup.PrinterSettings
                lblStatus.Text = "Настройки принтера применены.";
                Debug.WriteLine($"PageSetupDialog OK: New PaperSize={_printDocForSetup.DefaultPageSettings.PaperSize.PaperName}, Printer={_printDocForSetup.PrinterSettings.PrinterName}");
            }
            else
            {
                lblStatus.Text = "Настройка принтера отменена.";
            }
        }


        // Асинхронный метод, так как используем await _httpClient.PostAsync(...)
        private async void btnGetData_Click(object? sender, EventArgs e)
        {
            // Проверка выбора магазина и дешифрование ключа
            if (!(cmbStores.SelectedItem is OzonStore selectedStore))
            {
                MessageBox.Show("Выберите магазин.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string clientId = selectedStore.ClientId;
            string? apiKey = DecryptApiKey(selectedStore.EncryptedApiKey);
            if (apiKey == null)
            {
                lblStatus.Text = "Ошибка ключа API."; // Обновляем статус
                return; // Выходим, так как дешифровка не удалась
            }

            // Валидация и очистка артикула
            string rawOfferId = txtOfferId.Text.Trim();
            if (string.IsNullOrEmpty(rawOfferId))
            {
                MessageBox.Show("Введите Артикул.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Keeps only Latin and Cyrillic letters, digits, underscore and hyphen. Example: "AB
            // 12/3" becomes "AB123".
            string offerId = System.Text.RegularExpressions.Regex.Replace(rawOfferId, @"[^a-zA-Zа-яА-ЯёЁ0-9_-]", "");
            if (string.IsNullOrEmpty(offerId))
            {
                MessageBox.Show("Артикул некорректен.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (offerId != rawOfferId)
            {
                // Writing Text raises TextChanged, which re-evaluates the Get Data button.
                txtOfferId.Text = offerId; // Обновляем поле очищенным артикулом
            }

            // Clearing before the request means a failed lookup can never leave the previous
            // product printable.
            ResetProductData(); // Сброс данных перед запросом
            lblStatus.Text = "Запрос данных...";
            // Pumps pending messages so the status text repaints before the await.
            Application.DoEvents(); // Обновляем статус перед асинхронным вызовом

            // Установка заголовков перед запросом
            _httpClient.DefaultRequestHeaders.Remove("Client-Id");
            _httpClient.DefaultRequestHeaders.Remove("Api-Key");
            // Add appends instead of replacing, so the Remove calls above are needed. Without
            // them, switching stores would send two Client-Id and Api-Key values on the shared
            // client.
            _httpClient.DefaultRequestHeaders.Add("Client-Id", clientId);
            _httpClient.DefaultRequestHeaders.Add("Api-Key", apiKey);

            // Declared outside the try so the JSON error handler can show the raw body.
            string responseBody = string.Empty; // Инициализируем пустой строкой

            try
            {
                // Serialises as {"offer_id":["AB123"]}: one article per request.
                var requestData = new { offer_id = new[] { offerId } };
                string jsonRequest = JsonConvert.SerializeObject(requestData);
                var content = new StringContent(jsonRequest, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await _httpClient.PostAsync("/v3/product/info/list", content);
                responseBody = await response.Content.ReadAsStringAsync(); // Присваиваем значение

                Debug.WriteLine($"API Response ({response.StatusCode}): {responseBody}");

                if (response.IsSuccessStatusCode)
                {
                    JObject jsonResponse = JObject.Parse(responseBody);
                    JToken? itemsArray = jsonResponse["items"];

                    if (itemsArray != null && itemsArray.Type == JTokenType.Array && itemsArray.HasValues)
                    {
                        // Only the first item is used, even if the API returns more.
                        JToken? firstItem = itemsArray[0];
                        if (firstItem != null)
                        {
                            _currentProductName = firstItem["name"]?.ToString() ?? "N/A";
                            // The offer_id returned by the API is preferred to the one typed in.
                            _currentSku = firstItem["offer_id"]?.ToString() ?? offerId; // Используем вернувшийся offer_id, он может отличаться по регистру или полноте
                            _currentBarcode = firstItem["barcode"]?.ToString();
                            if (string.IsNullOrEmpty(_currentBarcode))
                            {
                                // Used only when the single "barcode" field is null or empty; the
                                // first entry of "barcodes" wins.
                                JToken? barcodesToken = firstItem["barcodes"];
                                if (barcodesToken != null && barcodesToken.Type == JTokenType.Array && barcodesToken.HasValues)
                                {
                                    _currentBarcode = barcodesToken.First?.ToString();
                                }
                            }
                            // "N/A" marks a missing barcode and blocks printing. A missing name
                            // also becomes "N/A" but passes the checks, so such a label prints
                            // "N/A" as its name.
                            _currentBarcode ??= "N/A";

                            GenerateLabelPreview();
                        }
                        else { HandleApiError("Нет данных о товаре в ответе.", responseBody); }
                    }
                    else { HandleApiError("Ответ API не содержит списка товаров.", responseBody); }
                }
                else { HandleApiError($"Ошибка API: {response.StatusCode}", responseBody); }
            }
            catch (JsonReaderException jsonEx) { MessageBox.Show($"Ошибка JSON: {jsonEx.Message}\n{responseBody}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error); ResetProductData(); }
            catch (HttpRequestException httpEx) { MessageBox.Show($"Ошибка сети: {httpEx.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error); ResetProductData(); }
            catch (Exception ex) { MessageBox.Show($"Ошибка: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error); ResetProductData(); }
        }


        /// <summary>
        /// Обрабатывает ошибки от API Ozon.
        /// </summary>
        private void HandleApiError(string messagePrefix, string responseBody)
        {
            string errorDetails = messagePrefix ?? "";
            try
            {
                // Попытка получить общее сообщение
                JObject errorJson = JObject.Parse(responseBody);
                // Tries a top-level "message" first, then "error.message"; if neither exists, the
                // raw body is shown.
                string? apiMessage = errorJson["message"]?.ToString() ?? errorJson["error"]?["message"]?.ToString(); // Добавляем проверку вложенного объекта ошибки
                errorDetails = string.IsNullOrEmpty(apiMessage) ? $"{messagePrefix}\n{responseBody}" : $"{messagePrefix}\n{apiMessage}";
            }
            catch { errorDetails = $"{messagePrefix}\n{responseBody}"; } // Если парсинг не удался, показываем как есть

            MessageBox.Show(errorDetails, "Ошибка API Ozon", MessageBoxButtons.OK, MessageBoxIcon.Error);
            lblStatus.Text = "Ошибка API.";
            ResetProductData();
        }

        private void ResetProductData()
        {
            _currentProductName = null;
            _currentSku = null;
            _currentBarcode = null;
            lblProductName.Text = "Название:";
            lblProductSku.Text = "Артикул:";
            lblProductBarcode.Text = "Штрихкод:";
            // Сброс превью картинки
            if (Controls.ContainsKey("picLabelPreview")) (Controls["picLabelPreview"] as PictureBox).Image = null;
            btnPrintLabel.Enabled = false; // Деактивируем печать при сбросе данных
        }

        private void GenerateLabelPreview()
        {
            // Проверка наличия всех необходимых данных для превью
            bool canGenerate = !string.IsNullOrEmpty(_currentSku) &&
                                !string.IsNullOrEmpty(_currentProductName) &&
                                !string.IsNullOrEmpty(_currentBarcode) &&
                                _currentBarcode != "N/A";

            if (!canGenerate)
            {
                ResetProductData(); // Сбрасываем все, если данных нет или они некорректны
            }
            else
            {
                // Отображаем полученные данные в UI
                lblProductName.Text = $"Название: {_currentProductName}";
                lblProductSku.Text = $"Артикул: {_currentSku}";
                lblProductBarcode.Text = $"Штрихкод: {_currentBarcode}";
                if (Controls.ContainsKey("picLabelPreview")) (Controls["picLabelPreview"] as PictureBox).Image = null; // Сброс предыдущего превью (если было)
                // The only place the print button is enabled, so printing always follows a
                // successful lookup.
                btnPrintLabel.Enabled = true; // Активируем кнопку печати
                lblStatus.Text = "Данные получены, готово к печати.";
            }
        }


        private void btnPrintLabel_Click(object? sender, EventArgs e)
        {
            // Проверяем наличие всех необходимых данных
            if (string.IsNullOrEmpty(_currentSku) || string.IsNullOrEmpty(_currentProductName) || string.IsNullOrEmpty(_currentBarcode) || _currentBarcode == "N/A")
            {
                MessageBox.Show("Нет данных для печати.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (var printDialog = new PrintDialog())
            {
                // Passing the shared document lets choices made in this dialog write into the same
                // settings pd_PrintPage reads.
                printDialog.Document = _printDocForSetup; // !!! ИСПОЛЬЗУЕМ ДОКУМЕНТ С ЗАГРУЖЕННЫМИ НАСТРОЙКАМИ !!!
                printDialog.AllowSomePages = false;
                printDialog.AllowSelection = false;
                printDialog.UseEXDialog = true; // Используем современный диалог Windows

                if (printDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Явно сбрасываем отступы перед печатью еще раз на всякий случай
                    _printDocForSetup.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                    // With the origin at the page corner, pd_PrintPage positions everything from
                    // PrintableArea itself, so these zero margins do not shift the drawing.
                    _printDocForSetup.OriginAtMargins = false; // Использовать угол страницы как начало координат

                    try
                    {
                        lblStatus.Text = $"Печать на {_printDocForSetup.PrinterSettings.PrinterName}...";
                        _printDocForSetup.Print();
                        lblStatus.Text = "Отправлено на печать.";
                    }
                    catch (InvalidPrinterException)
                    {
                        MessageBox.Show($"Ошибка: Принтер '{_printDocForSetup.PrinterSettings.PrinterName}' недоступен или не найден.\nПроверьте подключение или выберите другой принтер в настройках.", "Ошибка принтера", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lblStatus.Text = "Ошибка принтера.";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"Ошибка печати: {ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lblStatus.Text = "Ошибка печати.";
                    }
                }
                else
                {
                    lblStatus.Text = "Печать отменена.";
                }
            }
        }

        #endregion

        #region PrintDocument PrintPage Event Handler

        /// <summary>
        /// Обработчик события для отрисовки содержимого этикетки на принтере.
        /// Размер и содержимое адаптируются под размер страницы и данные.
        /// </summary>
        private void pd_PrintPage(object? sender, PrintPageEventArgs e)
        {
            // Проверяем данные ПЕРЕД началом отрисовки
            if (string.IsNullOrEmpty(_currentSku) || string.IsNullOrEmpty(_currentProductName) || string.IsNullOrEmpty(_currentBarcode) || _currentBarcode == "N/A")
            {
                Debug.WriteLine("PrintPage ABORTED - Missing data!");
                // Cancel abandons the whole job, so nothing blank reaches the printer.
                e.Cancel = true;
                return;
            }

            Graphics g = e.Graphics; // Получаем объект для рисования
            // PrintableArea - это область, безопасная для печати с учетом аппаратных отступов принтера
            RectangleF printableArea = e.PageSettings.PrintableArea;

            // Задаем небольшие внутренние отступы для текста и ЩК (можно настроить).
            float margin = (5f * g.DpiX) / 100f; // Горизонтальный отступ
            // With DpiX = DpiY = 203, the horizontal margin is 5*203/100 = 10.15 units and this
            // one is 3*203/100 = 6.09 units. Both grow with the printer resolution the Graphics
            // reports.
            float verticalMargin = (3f * g.DpiY) / 100f; // Вертикальный отступ

            // Рассчитываем доступную для рисования область с учетом внутренних отступов
            float drawableLeft = printableArea.Left + margin;
            float drawableTop = printableArea.Top + verticalMargin;
            float drawableWidth = printableArea.Width - (margin * 2);
            float drawableHeight = printableArea.Height - (verticalMargin * 2);

            // Начальная точка для вертикального рисования
            float currentY = drawableTop;


            // Проверяем, что область для рисования имеет положительные размеры
            if (drawableWidth <= 0 || drawableHeight <= 0)
            {
                Debug.WriteLine("PrintPage ABORTED - Invalid drawable area!");
                e.Cancel = true;
                return;
            }

            Debug.WriteLine("--- Printing Page (Dynamic) ---");
            Debug.WriteLine($"Paper: {e.PageSettings.PaperSize.PaperName} ({e.PageSettings.PaperSize.Width}x{e.PageSettings.PaperSize.Height}) hund.inch");
            Debug.WriteLine($"PrintableArea ({g.PageUnit}): X={printableArea.X:F2}, Y={printableArea.Y:F2}, W={printableArea.Width:F2}, H={printableArea.Height:F2}");
            Debug.WriteLine($"Drawable Area ({g.PageUnit}): X={drawableLeft:F2}, Y={drawableTop:F2}, W={drawableWidth:F2}, H={drawableHeight:F2}");

            // Определяем шрифты с фиксированными размерами в пунктах (1/72 дюйма)
            float fontSizeBase = 6f; // Базовый размер шрифта в пт для этикеток
            Font titleFont = new Font("Arial", fontSizeBase + 1, FontStyle.Bold);
            Font textFont = new Font("Arial", fontSizeBase, FontStyle.Regular);
            Font barcodeTextFont = new Font("Arial", fontSizeBase - 1, FontStyle.Regular); // Шрифт для текста под штрихкодом

            try
            {
                // --- ОТРИСОВКА ЭЛЕМЕНТОВ ДИНАМИЧЕСКИ ---

                // Нужно оценить, сколько вертикального места занимают элементы,
                // чтобы можно было правильно их расположить. MeasureString поможет.

                // Название товара
                // Оцениваем высоту названия
                string name = _currentProductName ?? "N/A";
                // Passing a width makes MeasureString wrap, so the height covers every wrapped
                // line of the name.
                SizeF nameSize = g.MeasureString(name, titleFont, (int)drawableWidth); // Измеряем высоту для доступной ширины
                // DrawString clips to the rectangle, so a long name is cut off at 30% of the
                // height rather than pushing the barcode off the label.
                float nameHeight = Math.Min(nameSize.Height, drawableHeight * 0.3f); // Максимум 30% высоты для названия

                // Рисуем название товара

                g.DrawString(name, titleFont, Brushes.Black, new RectangleF(drawableLeft, currentY, drawableWidth, nameHeight));
                // Example at DpiY = 203: 2*203/72 ≈ 5.64 units of gap.
                currentY += nameHeight + (2f*g.DpiY/72f); // Сдвиг вниз на высоту + 2 пт пустого пространства

                // Артикул (под названием)
                string sku = $"Артикул: {_currentSku ?? "N/A"}";
                SizeF skuSize = g.MeasureString(sku, textFont, (int)drawableWidth);
                // Рисуем артикул, если есть место между названием и низом области
                if (currentY + skuSize.Height < printableArea.Bottom - verticalMargin - (1500f / g.DpiY)) // Проверяем, что остается запас места для ШК
                {
                    g.DrawString(sku, textFont, Brushes.Black, drawableLeft, currentY);
                    currentY += skuSize.Height + (3f * g.DpiY / 72f); // Сдвиг вниз (пустая строка, 3 пт)
                }

                // *** ШТРИХКОД ***

                // Оценка оставшейся высоты для ШК
                float remainingHeight = printableArea.Bottom - verticalMargin - currentY;

                // Проверяем, что есть положительная высота для рисования ШК
                if (remainingHeight > 1500f / g.DpiY) // Минимальная высота для размещения ШК
                {
                    try
                    {
                        float barcodeTextHeight = g.MeasureString(_currentBarcode, barcodeTextFont).Height;
                        // The barcode gets all the height left after its caption and a 2 pt gap,
                        // but never less than 1000/DpiY. Example at DpiY = 203 with 60 units
                        // remaining and an 8-unit caption: 60 - 8 - 5.64 = 46.36 units. The
                        // Math.Max floor can push the caption past the bottom edge; the check
                        // before drawing the caption then skips it.
                        float barcodeHeightPx = Math.Max(1000f / g.DpiY, remainingHeight - barcodeTextHeight - (2f*g.DpiY/72f)); // Высота ШК: не меньше минимума, иначе все оставшееся место
                        float barcodeWidthPx = drawableWidth * 0.98f; // Занимаем 98% доступной ширины

                        // Убедитесь, что размеры больше нуля и имеют смысл
                        int barcodeHeightPixels = (int)(barcodeHeightPx * g.DpiY / 100f);
                        // Example: a 180-unit drawable width gives 176.4 units, and 176.4 * 203 /
                        // 100 = 358 pixels wide.
                        int barcodeWidthPixels = (int)(barcodeWidthPx * g.DpiX / 100f);

                        // This throw lands in the catch below, so the label prints "Ошибка ШК"
                        // instead of a barcode that would be too small to scan.
                        if (barcodeHeightPixels < 10 || barcodeWidthPixels < 40) throw new Exception("Слишком мало места для ШК."); // Скипаем ШК, если не хватает места

                        BarcodeFormat format = BarcodeFormat.CODE_128; // По умолчанию
                        // Exactly 13 or 8 characters that parse as a long select EAN-13 or EAN-8;
                        // anything else uses Code 128. If the writer rejects the value, the catch
                        // below prints the red error text.
                        if (_currentBarcode.Length == 13 && long.TryParse(_currentBarcode, out _)) format = BarcodeFormat.EAN_13;
                        else if (_currentBarcode.Length == 8 && long.TryParse(_currentBarcode, out _)) format = BarcodeFormat.EAN_8;

                        ZXing.Windows.Compatibility.BarcodeWriter barcodeWriter = new ZXing.Windows.Compatibility.BarcodeWriter
                        {
                            Format = format,
                            Options = new ZXing.Common.EncodingOptions
                            {
                                Height = barcodeHeightPixels,
                                Width = barcodeWidthPixels,
                                PureBarcode = true, // Без текста
                                Margin = 1
                            }
                        };

                        using (Bitmap barcodeBitmap = barcodeWriter.Write(_currentBarcode))
                        {
                            // Позиция по центру по горизонтали, в текущей позиции по вертикали
                            float barcodeDrawX = drawableLeft + (drawableWidth - barcodeWidthPx) / 2f; // Центрируем
                            // DrawImage scales the bitmap to the page-unit rectangle, so the pixel
                            // size above only sets the rendering resolution.
                            g.DrawImage(barcodeBitmap, barcodeDrawX, currentY, barcodeWidthPx, barcodeHeightPx);
                            currentY += barcodeHeightPx + (1f * g.DpiY / 72f); // Сдвиг вниз под штрихкод (1 пт)
                        }

                        // Рисуем текст штрихкода под ним по центру, если есть место
                        SizeF barcodeTextActualSize = g.MeasureString(_currentBarcode, barcodeTextFont);
                        // The caption is drawn only if it fits completely; a partial caption is
                        // never printed.
                        if (currentY + barcodeTextActualSize.Height <= printableArea.Bottom - verticalMargin) // Только если текст полностью помещается по высоте
                        {
                            float barcodeTextX = drawableLeft + (drawableWidth - barcodeTextActualSize.Width) / 2f; // По центру
                            g.DrawString(_currentBarcode, barcodeTextFont, Brushes.Black, barcodeTextX, currentY);
                        }
                        else { Debug.WriteLine("SKIPPING Barcode text - no space"); }
                    }
                    catch (Exception barcodeEx)
                    {
                        Debug.WriteLine($"Error drawing barcode: {barcodeEx.Message}");
                        g.DrawString("Ошибка ШК", textFont, Brushes.Red, drawableLeft, currentY);
                    }
                }
                else { Debug.WriteLine("SKIPPING Barcode - not enough vertical space"); }

            }
            catch (Exception ex) { Debug.WriteLine($"Error drawing page: {ex}"); } // Логируем любую ошибку отрисовки
            finally { titleFont.Dispose(); textFont.Dispose(); barcodeTextFont.Dispose(); } // Освобождаем шрифты

            // Always a single page per Print() call.
            e.HasMorePages = false; // Одна этикетка за раз - одна страница
        }

        #endregion
    }
}
