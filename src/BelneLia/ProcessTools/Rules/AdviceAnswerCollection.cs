using System.Collections;
using System.Collections.Generic;

namespace BelneLia.ProcessTools.Rules
{
    /// <summary>
    /// The answers of an advice check: each a problem found, with a score for how bad it is, a
    /// severity, a title and detail lines. <see cref="AdviceReviewForm"/> shows them.
    /// </summary>
    public class AdviceAnswerCollection : IEnumerable<AdviceAnswerCollection.Answer>
    {
        #region Answer

        /// <summary>
        /// One problem found by a check.
        /// </summary>
        public class Answer
        {
            internal Answer(double score, string severity, string title, object data, string[] details)
            {
                Score = score;
                Severity = severity;
                Title = title;
                Data = data;
                Details = details ?? new string[0];
            }

            /// <summary>Gets how bad the problem is, from 0 (harmless) to 1 (worst).</summary>
            public double Score { get; }

            /// <summary>Gets the severity text, such as "Warning" or "Severe".</summary>
            public string Severity { get; }

            /// <summary>Gets the short name of the problem.</summary>
            public string Title { get; }

            /// <summary>Gets what the check attached to the answer; null when nothing.</summary>
            public object Data { get; }

            /// <summary>Gets the lines that say where the problem is and its values.</summary>
            public string[] Details { get; }
        }

        #endregion

        private readonly List<Answer> _answers = new List<Answer>();

        /// <summary>
        /// Gets the number of answers.
        /// </summary>
        public int Count
        {
            get { return _answers.Count; }
        }

        /// <summary>
        /// Adds an answer.
        /// </summary>
        /// <param name="score">How bad the problem is, from 0 to 1.</param>
        /// <param name="severity">The severity text.</param>
        /// <param name="title">The short name of the problem.</param>
        /// <param name="data">What the check attaches to the answer; may be null.</param>
        /// <param name="details">The lines that say where the problem is and its values.</param>
        public void Add(double score, string severity, string title, object data, string[] details)
        {
            _answers.Add(new Answer(score, severity, title, data, details));
        }

        /// <summary>
        /// Enumerates the answers in the order they were added.
        /// </summary>
        public IEnumerator<Answer> GetEnumerator()
        {
            return _answers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
