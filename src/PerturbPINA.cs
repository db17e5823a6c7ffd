/*
 * Dialog with two tools. Run builds a companion feedstock type, named with a "-P" suffix, for the
 * chosen type. It holds perturbed copies of each feedstock whose PINA analysis is valid, with
 * boiling points, composition and density varied by the three spinner percentages, and keeps only
 * copies that pass a full-analysis conversion. Translate reads the third line of each file picked
 * with Browse as an equation and writes it to XML, either one file for all inputs or one per
 * input. Both buttons run on the UI thread and call Application.DoEvents so the labels repaint
 * during long loops.
 */
using System;
using System.Windows.Forms;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Common;
using System.Xml;
using System.Text;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace BelneLia.Ethylene.Config
{
   public partial class PerturbPINA : Form
   {
      public PerturbPINA()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Binds the feedstock type list with Name as both display text and value, so bRun_Click can
      /// read the FeedstockType from SelectedItem. The using block disposes the dialog once
      /// ShowDialog returns.
      /// </summary>
      public static void ShowDlg(IWin32Window parent)
      {
         using (PerturbPINA dlg = new PerturbPINA())
         {
            dlg.cbFeedType.DataSource = ECSupport.FeedstockTypeList;
            dlg.cbFeedType.DisplayMember = "Name";
            dlg.cbFeedType.ValueMember = "Name";
            dlg.lProgress.Text = "";
            dlg.ShowDialog(parent);
         }
      }

      private void bRun_Click(object sender, EventArgs e)
      {
         FeedstockType fs = (FeedstockType)cbFeedType.SelectedItem;
         if (fs == null)
         {
            return;
         }

         // An existing "-P" type is cleared and refilled, so running twice on the same base type
         // replaces the earlier results instead of adding to them.
         string pertName = fs.Name + "-P";

         FeedstockType pertfs = ECSupport.GetFeedstockTypeByName(pertName);
         if (pertfs == null)
         {
            pertfs = new FeedstockType(pertName);
         }
         else
         {
            pertfs.Clear();
         }

         foreach (SRFeedstock srfs in fs.Feedstocks)
         {
            if (!srfs.PinaAnalysis.IsValid) continue;

            // Capture the original feedstock
            PinaCharacterisation basepina = srfs.PinaAnalysis;

            // Calculate the differences between the initial, 50% and final BP's.
            double df1 = basepina.Astm50BP - basepina.AstmInitBP;
            double df2 = basepina.AstmFinalBP - basepina.Astm50BP;
            // A feedstock whose initial, 50% and final boiling points are not strictly increasing
            // is skipped entirely, because both intervals are scaled below.
            if ((df1 <= 0.0) || (df2 <= 0.0)) continue;

            // Calculate the composition variations
            int nraw = 1;
            // Four loops over -1, 0 and +1 give 81 combinations per feedstock. nraw only advances
            // when a copy is kept, so kept names run -P1, -P2 and so on without gaps, and a
            // rejected copy's name is reused by the next attempt.
            for (int paraffinPerturb = -1; paraffinPerturb <= 1; paraffinPerturb++)
            {
               for (int naphtenePerturb = -1; naphtenePerturb <= 1; naphtenePerturb++)
               {
                  for (int aromaticPerturb = -1; aromaticPerturb <= 1; aromaticPerturb++)
                  {
                     for (int densityPerturb = -1; densityPerturb <= 1; densityPerturb++)
                     {
                        // Create a new perturbed feedstock
                        SRFeedstock arawfs = new SRFeedstock();
                        arawfs.Name = srfs.Name + "-P" + nraw.ToString(CultureInfo.InvariantCulture);
                        lProgress.Text = arawfs.Name;

                        int dbipi = naphtenePerturb + aromaticPerturb + densityPerturb + 3;
                        // dbipi ranges from 0 to 6, so 1 - (dbipi % 3) is always +1, 0 or -1, the
                        // sign applied to the first boiling interval. Example: loop values -1, 0
                        // and +1 give dbipi 3, remainder 0 and factor +1, so the default 3% grows
                        // the interval by 3%.
                        int normnaphtenePerturb = 3 - (dbipi % 3) - 2;
                        dbipi = paraffinPerturb + naphtenePerturb + densityPerturb + 3;
                        // Same mapping for the second interval, taken from a different trio of
                        // loop variables; for example, all three at +1 give dbipi 6, remainder 0
                        // and factor +1.
                        int normaromaticPerturb = 3 - (dbipi % 3) - 2;

                        arawfs.CharacterisationType = CharacterisationType.PINA;
                        PinaCharacterisation amodpina = arawfs.PinaAnalysis;

                        // Install the varied distillation profile
                        double dBP1 = basepina.AstmInitBP;
                        // The initial point stays at its base value and each later point is the
                        // previous one plus its scaled interval. A spinner value of 5 with factor
                        // -1 gives 0.95 of the interval.
                        double dBP2 = dBP1 + df1 * (1.0 + (((double)nudBPPerturbation.Value / 100.0) * normnaphtenePerturb));
                        double dBP3 = dBP2 + df2 * (1.0 + (((double)nudBPPerturbation.Value / 100.0) * normaromaticPerturb));
                        amodpina.SetBoilingPoints(dBP1, 273.15, 273.15, dBP2, 273.15, 273.15, 273.15, dBP3);

                        // Calculate the compositional changes.
                        double dPara = basepina.PinaIsoParaffins; // PINA analyses only
                        // The iso-paraffin share follows the naphtenePerturb loop variable. -1
                        // shrinks it by the PINA percentage and +1 moves it that fraction of the
                        // way toward 100. Example with 40 and 3%: 38.8, or 40 + 60 × 0.03 = 41.8.
                        if (naphtenePerturb < 0) dPara = dPara * (1.0 - ((double)nudPINAPerturbation.Value / 100.0));
                        else if (naphtenePerturb > 0)
                        {
                           dPara = dPara + (100.0 - dPara) * (((double)nudPINAPerturbation.Value / 100.0));
                        }
                        if ((dPara < 0.0) || (dPara > 100.0)) continue;
                        // Naphthenics follow aromaticPerturb, and aromatics below follow
                        // paraffinPerturb, using the same shrink-or-approach-100 rule.
                        double dNaph = basepina.PinaNaphthenics;
                        if (aromaticPerturb < 0) dNaph = dNaph * (1.0 - ((double)nudPINAPerturbation.Value / 100.0));
                        else if (aromaticPerturb > 0)
                        {
                           dNaph = dNaph + (100.0 - dNaph) * (((double)nudPINAPerturbation.Value / 100.0));
                        }
                        if ((dNaph < 0.0) || (dNaph > 100.0)) continue;
                        double dArom = basepina.PinaAromatics;
                        if (paraffinPerturb < 0) dArom = dArom * (1.0 - ((double)nudPINAPerturbation.Value / 100.0));
                        else if (paraffinPerturb > 0)
                        {
                           dArom = dArom + (100.0 - dArom) * (((double)nudPINAPerturbation.Value / 100.0));
                        }
                        if ((dArom < 0.0) || (dArom > 100.0)) continue;
                        // Olefins take the remainder. A combination whose three shares sum past
                        // 100 is dropped, and the continue moves on to the next density step only.
                        double dOlef = 100.0 - dPara - dNaph - dArom;
                        if (dOlef < 0.0) continue;

                        amodpina.SetComposition(100.0 - dPara - dNaph - dArom, dPara, dNaph, dArom);

                        // Calculate the density change
                        amodpina.Density = basepina.Density * (1.0 + (((double)nudSGPerturbation.Value / 100.0) * densityPerturb));

                        // Only a valid modified analysis is sent to the conversion. The copy is
                        // kept only if the conversion returns true and its full analysis is also
                        // valid; otherwise it is discarded.
                        if ((amodpina.IsValid))
                        {
                           lProgress.Refresh();
                           Application.DoEvents();

                           // Validate the created PIANO feedstock.
                           if (ECSupport.SpyroWrapper.RunPinaToFullConversion(DBSupport.Log, arawfs, false))
                           {
                              // Check the returned analysis for anomalies.
                              if (arawfs.FullAnalysis.IsValid)
                              {
                                 // Add the perturbed feedstock
                                 pertfs.AddFeedstock(arawfs);
                                 nraw++;
                              }
                           }
                        }
                     }
                  }
               }
            }
         }

         // The type joins the shared list only when it received at least one feedstock and is not
         // already listed, so a rerun does not list it twice.
         if ((pertfs.Feedstocks.Count > 0) && (!ECSupport.FeedstockTypeList.Contains(pertfs)))
         {
            ECSupport.FeedstockTypeList.Add(pertfs);
         }

         lProgress.Text = Properties.Resources.Finished;
      }

      /// <summary>
      /// The joined names, with a trailing ';', are only shown and used as an emptiness check,
      /// because bTranslate_Click reads openFileDialog1.FileNames. Cancelling clears the box, which
      /// makes Translate do nothing.
      /// </summary>
      private void bBrowse_Click(object sender, EventArgs e)
      {
         if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
         {
            StringBuilder sb = new StringBuilder();
            foreach (string fn in openFileDialog1.FileNames)
            {
               sb.Append(fn);
               sb.Append(";");
            }
            tbFilename.Text = sb.ToString();
         }
         else
         {
            tbFilename.Text = "";
         }
      }

      private void bTranslate_Click(object sender, EventArgs e)
      {
         if (string.IsNullOrEmpty(tbFilename.Text)) return;

         lTranslate.Text = "";
         
         FileStream ofs = null;
         XmlWriter writer = null;
         // In combined mode one output is created from the dialog's FileName with the extension
         // changed to .xml, overwriting any existing file, and every entry goes under a single
         // pinaCorrelations root.
         if (!cbSeparateFiles.Checked)
         {
            ofs = new FileStream(Path.ChangeExtension(openFileDialog1.FileName, ".xml"), FileMode.Create);
            writer = XmlWriter.Create(ofs);

            writer.WriteStartDocument();
            writer.WriteStartElement("pinaCorrelations");
         }

         try
         {
            foreach (string fn in openFileDialog1.FileNames)
            {
               using (FileStream fs = new FileStream(fn, FileMode.Open))
               {
                  lTranslate.Text = string.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.TranslatingFile, fn);
                  lTranslate.Refresh();
                  Application.DoEvents();

                  using (StreamReader sr = new StreamReader(fs))
                  {
                     try
                     {
                        // If the file has fewer than three lines, eqline is null, Replace throws,
                        // and the catch below reports the file as invalid.
                        sr.ReadLine(); // Input
                        sr.ReadLine(); // Inputvalueform
                        string eqline = sr.ReadLine(); // Equation
                        eqline = eqline.Replace("@exp", "exp");

                        // In separate mode each input gets its own .xml beside it, with the
                        // pinaCorrelation element as its root.
                        if (cbSeparateFiles.Checked)
                        {
                           ofs = new FileStream(Path.ChangeExtension(fn, ".xml"), FileMode.Create);
                           writer = XmlWriter.Create(ofs);

                           writer.WriteStartDocument();
                        }

                        try
                        {
                           string s = Path.GetFileNameWithoutExtension(fn);
                           // The component is the file name up to its first underscore. Without
                           // one, IndexOf returns -1 and Substring throws, so the file is reported
                           // invalid before any element is started in the combined output.
                           s = s.Substring(0, s.IndexOf('_'));

                           writer.WriteStartElement("pinaCorrelation");
                           writer.WriteAttributeString("component", s);
                           writer.WriteValue(eqline);
                           writer.WriteEndElement();
                        }
                        finally
                        {
                           // Per-file writers are ended and closed even when writing fails, so no
                           // output stream stays open while the next file is read.
                           if (cbSeparateFiles.Checked)
                           {
                              try
                              {
                                 writer.WriteEndDocument();
                              }
                              finally
                              {
                                 writer.Close();
                                 ofs.Dispose();
                              }
                           }
                        }
                     }
                     catch
                     {
                        // Not a valid tsv file.
                        lTranslate.Text = string.Format(CultureInfo.CurrentCulture, "File '{0}' invalid.", fn);
                     }
                  }
               }

               lTranslate.Refresh();
               Application.DoEvents();
            }
         }
         finally
         {
            // Combined mode closes the root element and the shared output only after all files are
            // processed.
            if (!cbSeparateFiles.Checked)
            {
               writer.WriteEndElement();
               writer.WriteEndDocument();
               writer.Close();
               ofs.Dispose();
            }

            // This replaces whatever the label showed, including an invalid-file message for the
            // last file.
            lTranslate.Text = BelneLia.Ethylene.Config.Properties.Resources.Finished;
         }
      }
   }
}
