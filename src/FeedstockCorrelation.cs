using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelneLia.ProcessTools.Maths;

namespace BelneLia.Ethylene.Config
{
	public static class FeedstockCorrelation
	{
		#region ReducedComposition
		/// <summary>
		/// This class provides a composition with key components on a 100% basis
		/// </summary>
		public class ReducedComposition : List<double>
		{

		}
		#endregion

		#region ReducedCompositionNamesCollection
		/// <summary>
		/// This class provides a list of key component names
		/// </summary>
		public class ReducedCompositionNamesCollection : List<string>
		{

		}
		#endregion

		#region ReducedFeedstocks
		/// <summary>
		/// This class provides a collection of feedstocks with compositions reduced to key components names 
		/// with the sum of these rank-ordered components being 100%
		/// </summary>
		/// <remarks>
		/// The key being the feedstock name and the value being the reduced composition
		/// </remarks>
		public class ReducedFeedstocks : Dictionary<string, ReducedComposition>
		{

		}
		#endregion

		#region CorrelatedFeedstocks
		/// <summary>
		/// This class provides a collection of feedstock names that, assuming all are in another set, have been correlated
		/// </summary>
		public class CorrelatedFeedstocks : List<string>
		{

		}
		#endregion

		#region CorrelatedFeedstockSet
		/// <summary>
		/// This class provides a collection of one or more correlated feedstocks
		/// </summary>
		public class CorrelatedFeedstockSet : List<CorrelatedFeedstocks>
		{

		}
		#endregion

		#region public CorrelatedFeedstockSet Correlate(ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names, double correlationLimit)
		/// <summary>
		/// This method performs a correlation algorithm to combine like feedstocks as a means of reducing the 
		/// number of fudge factors that need to be computed when recomputing the base case.
		/// </summary>
		/// <param name="feedstocks">The collection of feedstock reduced compositions</param>
		/// <param name="correlationLimit">The limit above which the feedstock compositions are considered similar</param>
		/// <returns></returns>
		public static CorrelatedFeedstockSet Correlate(ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names, double correlationLimit)
		{
			CorrelatedFeedstockSet retVal = new CorrelatedFeedstockSet();

			// Each composition is copied, because merging overwrites the kept entry and the
			// caller's data must stay unchanged.
			List<ReducedComposition> list = new List<ReducedComposition>();
			foreach (string name in feedstocks.Keys)
			{
				// Every feedstock starts as a group of its own, at the same index as its
				// composition in list.
				CorrelatedFeedstocks feed = new CorrelatedFeedstocks();
				feed.Add(name);
				retVal.Add(feed);
				ReducedComposition composition = new ReducedComposition();
				composition.AddRange(feedstocks[name]);
				list.Add(composition);
			}

			// Each pass merges the most strongly correlated pair and stops at one group or when no
			// pair reaches the limit.
			while (retVal.Count > 1)
			{
				double maxX = 0.0;
				int maxI = 0, maxJ = 0;
				for (int i = 0; i < retVal.Count - 1; i++)
				{
					// Only pairs with j after i are tested, so each unordered pair is correlated
					// once per pass.
					for (int j = i + 1; j < retVal.Count; j++)
					{
						double correlation = Correlate(list[i], list[j]);
						// Strict comparison keeps the first pair found on a tie, so the lower
						// indices win.
						if (correlation > maxX)
						{
							maxX = correlation;
							maxI = i;
							maxJ = j;
						}
					}
				}
				// Zero means no pair had a positive correlation, so merging stops even when the
				// limit is zero or negative.
				if (maxX == 0.0 || maxX < correlationLimit)
				{
					break;
				}

				// The merged composition is written in place at maxI, so the next pass correlates
				// the combined group against the rest.
				ReducedComposition keepFeed = list[maxI];
				int count1 = retVal[maxI].Count;
				ReducedComposition addFeed = list[maxJ];
				int count2 = retVal[maxJ].Count;
				int addedCount = count1 + count2;

				for (int i = 0; i < keepFeed.Count; i++)
				{
					keepFeed[i] = (keepFeed[i] * count1 + addFeed[i] * count2) / addedCount;
				}

				retVal[maxI].AddRange(retVal[maxJ]);
				// maxJ is always greater than maxI, so removing it leaves the kept group's index
				// unchanged.
				retVal.RemoveAt(maxJ);
				// The name groups and the compositions are kept as parallel lists, so both must
				// drop the same index.
				list.RemoveAt(maxJ);
			}

			return retVal;
		}
		#endregion

		#region public void CorrelateDialog(IWin32Window parent, ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names)
		/// <summary>
		/// This method displays a modal dialog that permits the user to sort correlated feedstocks.
		/// </summary>
		/// <param name="parent">This parent of the dialog</param>
		/// <param name="feedstocks">The set of feedstocks to sort</param>
		public static void CorrelateDialog(IWin32Window parent, ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names)
		{
			FeedstockGroupingDlg.Display(parent, feedstocks, names);
		}
		#endregion

		#region private double Correlate(ReducedComposition composition1, ReducedComposition composition2)
		private static double Correlate(ReducedComposition composition1, ReducedComposition composition2)
		{
			Correlation correlation = new Correlation();
			// Both compositions are read over the first one's length, so the second must have at
			// least as many entries.
			for (int i = 0; i < composition1.Count; i++)
			{
				correlation.Add(composition1[i], composition2[i]);
			}

			// A negative correlation is returned as zero, so opposite-trending feedstocks are
			// never merged.
			if (correlation.IsPositiveCorrelation)
			{
				return correlation.CorrelationCoefficient;
			}
			return 0.0;
		}
		#endregion

		#region public string GetGroupName(CorrelatedFeedstocks feed, ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names)
		public static string GetGroupName(CorrelatedFeedstocks feed, ReducedFeedstocks feedstocks, ReducedCompositionNamesCollection names)
		{
			// With no group, no names or an empty group, the label is empty.
			if (feed == null || names == null || feed.Count == 0)
			{
				return String.Empty;
			}

			// A single feedstock is labelled by its own name instead of by its components.
			if (feed.Count == 1)
			{
				return feed[0];
			}

			ReducedComposition composition = new ReducedComposition();
			for (int i = 0; i < names.Count; i++)
			{
				composition.Add(0.0);
			}

			// Each member weighs equally, so a two-member group averages its percentages: 95 and
			// 99 give 97.
			double factor = 1.0 / feed.Count;

			foreach (string name in feed)
			{
				// Every name in the group must be a key in feedstocks, and each composition must
				// have at least names.Count entries.
				ReducedComposition compositions = feedstocks[name];
				for (int i = 0; i < names.Count; i++)
				{
					composition[i] += compositions[i] * factor;
				}
			}

			int[] indices = new int[names.Count];
			for (int i = 0; i < names.Count; i++)
			{
				indices[i] = i;
			}
			// This sorts the indices by descending average percentage and leaves the composition
			// order unchanged.
			for (int i = names.Count - 1; i >= 0; i--)
			{
				for (int j = 0; j < i; j++)
				{
					if (composition[indices[j]] < composition[indices[j + 1]])
					{
						int temp = indices[j];
						indices[j] = indices[j + 1];
						indices[j + 1] = temp;
					}
				}
			}

			System.Text.StringBuilder s = new System.Text.StringBuilder();
			for (int i = 0; i < names.Count; i++)
			{
				// Components that round to 0% are left out of the label.
				double x = Math.Round(composition[indices[i]], 0);
				if (x > 0.0)
				{
					if (i > 0)
					{
						s.Append(", ");
					}
					// For example, a group averaging 97, 3, 0 and 0 is labelled "Ethanes 97%,
					// Propanes 3%".
					s.AppendFormat("{0} {1}%", names[indices[i]], x);
				}
			}
			return s.ToString();
		}
		#endregion

		#region public void Demo(IWin32Window parent)
		/// <summary>
		/// This method Demonstrates the usage of the other methods in this module
		/// </summary>
		/// <param name="parent">The parent of the dialog</param>
		public static void Demo(IWin32Window parent)
		{
			// initialize a collection of key components
			ReducedCompositionNamesCollection names = new ReducedCompositionNamesCollection();
			names.Add("Ethanes");
			names.Add("Propanes");
			names.Add("Butanes");
			names.Add("Aromatics");

			// initialize a collection of feedstocks consisting of percentages of key constituents
			ReducedFeedstocks feedstocks = new ReducedFeedstocks();
			ReducedComposition composition;
			// The assignment inside the call lets the next lines fill the composition that was
			// just added under this name.
			feedstocks.Add("Ethane1", composition = new ReducedComposition());
			// Values follow the order of names, and each feedstock sums to 100.
			composition.Add(95.0);
			composition.Add(5.0);
			composition.Add(0.0);
			composition.Add(0.0);
			feedstocks.Add("Ethane2", composition = new ReducedComposition());
			composition.Add(99.0);
			composition.Add(1.0);
			composition.Add(0.0);
			composition.Add(0.0);
			feedstocks.Add("Propane1", composition = new ReducedComposition());
			composition.Add(5.0);
			composition.Add(90.0);
			composition.Add(5.0);
			composition.Add(0.0);
			feedstocks.Add("Propane2", composition = new ReducedComposition());
			composition.Add(15.0);
			composition.Add(80.0);
			composition.Add(5.0);
			composition.Add(0.0);
			feedstocks.Add("Butane1", composition = new ReducedComposition());
			composition.Add(20.0);
			composition.Add(20.0);
			composition.Add(50.0);
			composition.Add(10.0);
			feedstocks.Add("Butane2", composition = new ReducedComposition());
			composition.Add(10.0);
			composition.Add(10.0);
			composition.Add(70.0);
			composition.Add(10.0);
			feedstocks.Add("Aromatic1", composition = new ReducedComposition());
			composition.Add(10.0);
			composition.Add(10.0);
			composition.Add(10.0);
			composition.Add(70.0);
			feedstocks.Add("Aromatic2", composition = new ReducedComposition());
			composition.Add(10.0);
			composition.Add(15.0);
			composition.Add(20.0);
			composition.Add(55.0);
			feedstocks.Add("Aromatic3", composition = new ReducedComposition());
			composition.Add(5.0);
			composition.Add(20.0);
			composition.Add(10.0);
			composition.Add(65.0);

			// perform the correlation and display the dialog
			CorrelateDialog(parent, feedstocks, names);
		}
		#endregion
	}
}
