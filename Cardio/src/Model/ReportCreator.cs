/*
 * Prints a study report. BuildReport fills a matrix answer from the study card, has
 * ScreenshotMaker produce the plot images, maps section names to image paths, then runs Print on
 * the UI thread through the dispatcher. Print lays out a FlowDocument with the patient block, then
 * walks the selected sections in order, adding a heading and picture for each one that has a path
 * and the conclusion text for the conclusion section. PrintSinglePage is BuildReport with a
 * one-section list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace Cardio.Model
{
    /// <summary>
    /// Отчёт по исследованию: данные пациента, выбранные графики (снимки ScreenshotMaker) и
    /// заключение; печатается на принтер по умолчанию.
    /// </summary>
    public static class ReportCreator
    {
        /// <summary>
        /// Разделы отчёта (названия вкладок результатов и заключение)
        /// </summary>
        public static readonly string[] Parts = { "Кардиограмма", "Скаттерграмма", "Хаосграмма", "Рейтинги", "Матрица", "Заключение" };

        /// <summary>
        /// options - выбранные разделы, null - все разделы. Вызывается из потока пула или из
        /// потока интерфейса: снимки и печать выполняются через Dispatcher.
        /// </summary>
        public static void BuildReport(PatientData patientData, ResearchCard researchCard, List<string> options)
        {
            // The list passed in is used as is, so its order sets the order of sections on paper.
            var parts = options ?? Parts.ToList();
            // The answer is filled even when the conclusion section is not selected, because the
            // screenshot step also takes it.
            var answer = new ServerMatrixAnswer();
            answer.Fill(researchCard.Matrix);

            ScreenshotMaker.MakeGraph(researchCard);
            ScreenshotMaker.MakeShots(answer);
            // The path properties are read only after both shot calls; a null path makes Print
            // skip that section.
            var images = new Dictionary<string, string>
            {
                ["Кардиограмма"] = ScreenshotMaker.CardioPath,
                ["Скаттерграмма"] = ScreenshotMaker.ScatterPath,
                ["Хаосграмма"] = ScreenshotMaker.ChaosPath,
                ["Рейтинги"] = ScreenshotMaker.RatingPath,
                ["Матрица"] = ScreenshotMaker.MatrixPath
            };

            // Invoke blocks the calling thread until printing returns, and the document and
            // bitmaps are created on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() => Print(patientData, researchCard, answer, parts, images)));
        }

        public static void PrintSinglePage(PatientData patientData, ResearchCard researchCard, string plotName)
        {
            // Example: plotName "Матрица" prints the patient block plus the matrix image only.
            BuildReport(patientData, researchCard, new List<string> { plotName });
        }

        private static void Print(PatientData patientData, ResearchCard researchCard, ServerMatrixAnswer answer,
            List<string> parts, Dictionary<string, string> images)
        {
            // The dialog is never shown, so the printable width and the target printer are the
            // ones it starts with.
            var dialog = new PrintDialog();
            var document = new FlowDocument
            {
                PageWidth = dialog.PrintableAreaWidth,
                ColumnWidth = dialog.PrintableAreaWidth,
                PagePadding = new Thickness(48)
            };

            document.Blocks.Add(new Paragraph(new Bold(new Run(patientData.Name))) { FontSize = 18 });
            document.Blocks.Add(new Paragraph(new Run(
                $"Пол: {(patientData.Gender ? "Мужской" : "Женский")}\n" +
                $"Дата рождения: {patientData.Birthdate:dd.MM.yyyy}\n" +
                $"Дата исследования: {researchCard.DateOfResearch:g}\n" +
                $"ЧСС мин/сред/макс: {researchCard.PulseMin:0}/{researchCard.PulseAvg:0}/{researchCard.PulseMax:0}")));

            foreach (var part in parts)
            {
                // The conclusion has no entry in images, so it falls to the else branch; a name
                // found in neither is skipped.
                if (images.TryGetValue(part, out var path) && path != null)
                {
                    document.Blocks.Add(new Paragraph(new Bold(new Run(part))));
                    var image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad reads the whole file at EndInit, so the image file is not kept open
                    // afterwards.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = new Uri(path, UriKind.Absolute);
                    image.EndInit();
                    document.Blocks.Add(new BlockUIContainer(new Image { Source = image, Width = image.PixelWidth }));
                }
                else if (part == "Заключение")
                {
                    document.Blocks.Add(new Paragraph(new Bold(new Run(part))));
                    document.Blocks.Add(new Paragraph(new Run(answer.FuncState)));
                    // A null ExtraInformation prints an empty paragraph rather than failing.
                    document.Blocks.Add(new Paragraph(new Run(researchCard.ExtraInformation ?? string.Empty)));
                }
            }

            // The second argument is the job description shown in the print queue.
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, $"Скрин-Варио: {patientData.Name}");
        }
    }
}
