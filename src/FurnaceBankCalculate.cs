using System.Globalization;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Checks a bank's last calculation against its furnaces' limits: each furnace's feed (the
    /// calculated stream flows split by the calculated line-up) against its type's flow range,
    /// its fired duty (absorbed duty over firing efficiency) against its duty range, and its tube
    /// metal temperature against its maximum.
    /// </summary>
    public static class FurnaceBankCalculate
    {
        /// <summary>
        /// A value within this fraction of a limit is at the limit.
        /// </summary>
        private const double Tolerance = 0.01;

        /// <summary>
        /// True when the bank of that name has a last calculation on one of its line-ups.
        /// </summary>
        /// <param name="furnaceBankName">The bank's name.</param>
        /// <returns>True when there are constraints to work out.</returns>
        public static bool CanShowFurnaceBankConstraints(string furnaceBankName)
        {
            return CalculatedLineUp(GetBank(furnaceBankName)) != null;
        }

        /// <summary>
        /// Lists in the form every furnace limit the bank's last calculation reached or broke.
        /// </summary>
        /// <param name="form">The list.</param>
        /// <param name="furnaceBankName">The bank's name.</param>
        public static void AddFurnaceBankConstraints(FurnaceLimitReview form, string furnaceBankName)
        {
            FurnaceBank bank = GetBank(furnaceBankName);
            LineUp lineUp = CalculatedLineUp(bank);
            if (lineUp == null)
            {
                return;
            }
            form.Text = string.Format(CultureInfo.CurrentCulture, "Furnace limits of {0}: line-up {1}, {2:g}", bank.Name, lineUp.Name, bank.LastCalculationDate);
            foreach (FurnaceLineUp furnaceLineUp in lineUp.FurnaceLineUps)
            {
                SRFurnace furnace = furnaceLineUp.Furnace;
                double feed = FurnaceFeed(lineUp, furnace);
                if (furnace.Type != null && !double.IsNaN(feed))
                {
                    Check(form, furnace.Name, "Feed flow", feed, furnace.Type.MinFlowrate, furnace.Type.MaxFlowrate, Units.MassFlowrate.Display);
                }
                if (!double.IsNaN(furnace.LastAbsorbedDuty) && furnace.FiringEfficiency > 0.0)
                {
                    Check(form, furnace.Name, "Fired duty", furnace.LastAbsorbedDuty / furnace.FiringEfficiency, furnace.MinFiredDuty, furnace.MaxFiredDuty, Units.Duty.Display);
                }
                if (!double.IsNaN(furnace.LastTmt))
                {
                    Check(form, furnace.Name, "Tube metal temperature", furnace.LastTmt, double.NaN, furnace.MaxTmt, Units.Temperature.Display);
                }
            }
        }

        /// <summary>
        /// A furnace's feed in the calculation: each calculated stream's flow times the furnace's
        /// share of that stream's splits; NaN when no stream flow was calculated.
        /// </summary>
        internal static double FurnaceFeed(LineUp lineUp, SRFurnace furnace)
        {
            double feed = double.NaN;
            for (int s = 0; s < lineUp.FurnaceBank.FeedStreams.Count; s++)
            {
                FeedStream feedStream = lineUp.FurnaceBank.FeedStreams[s];
                if (double.IsNaN(feedStream.LastFlow))
                {
                    continue;
                }
                double total = 0.0;
                double own = 0.0;
                foreach (FurnaceLineUp furnaceLineUp in lineUp.FurnaceLineUps)
                {
                    total += furnaceLineUp.FeedStreamAllocations[s].Allocation;
                    if (ReferenceEquals(furnaceLineUp.Furnace, furnace))
                    {
                        own = furnaceLineUp.FeedStreamAllocations[s].Allocation;
                    }
                }
                feed = (double.IsNaN(feed) ? 0.0 : feed) + (total > 0.0 ? feedStream.LastFlow * own / total : 0.0);
            }
            return feed;
        }

        /// <summary>
        /// Lists a value that is beyond or within the tolerance of its minimum (when above zero)
        /// or maximum (when given).
        /// </summary>
        private static void Check(FurnaceLimitReview form, string furnace, string limit, double value, double minimum, double maximum, UnitConverter converter)
        {
            string status = null;
            double bound = maximum;
            if (!double.IsNaN(maximum) && value > maximum)
            {
                status = "Above maximum";
            }
            else if (!double.IsNaN(maximum) && value >= maximum * (1.0 - Tolerance))
            {
                status = "At maximum";
            }
            else if (!double.IsNaN(minimum) && minimum > 0.0 && value < minimum)
            {
                status = "Below minimum";
                bound = minimum;
            }
            else if (!double.IsNaN(minimum) && minimum > 0.0 && value <= minimum * (1.0 + Tolerance))
            {
                status = "At minimum";
                bound = minimum;
            }
            if (status != null)
            {
                form.AddConstraint(furnace, limit, ECSupport.FormattedDisplayValue(value, converter), ECSupport.FormattedDisplayValue(bound, converter), status);
            }
        }

        private static FurnaceBank GetBank(string furnaceBankName)
        {
            foreach (FurnaceBank bank in ECSupport.FurnaceBankList)
            {
                if (bank.Name == furnaceBankName)
                {
                    return bank;
                }
            }
            return null;
        }

        private static LineUp CalculatedLineUp(FurnaceBank bank)
        {
            return bank == null || bank.LastCalculationLineUp == null ? null : bank.GetLineUpByName(bank.LastCalculationLineUp);
        }
    }
}
