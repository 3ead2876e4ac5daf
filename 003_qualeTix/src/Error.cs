/*
 * Carries an error number and message in a serializable form, so a job's failure can be sent back
 * to a remote client as plain data.
 */
using System;

namespace qualeTix
{
    /// <summary>
    /// Class wraps exception messages so they can be
    /// transmitted back to the client.
    /// </summary>
    [Serializable]
    internal class Error
    {
        private int m_number;
        private string m_message;

        /// <summary>
        /// Create a new Error instance.
        /// </summary>
        /// <param name="number">Error number.</param>
        /// <param name="message">Error message.</param>
        internal Error(int number, string message)
        {
            this.Number = number;
            this.Message = message;
        }

        internal int Number
        {
            get { return m_number; }
            set { m_number = value; }
        }

        internal string Message
        {
            // Never returns null: an unset or null message reads as an empty string.
            get { return m_message == null ? string.Empty : m_message; }
            set { m_message = value; }
        }

        internal static Error Empty
        {
            // Builds a new instance on each read, with number 0 and an empty message.
            get { return new Error(0, string.Empty); }
        }
    }
}
