namespace WelroNia.Core.Validation
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents email validator.
    /// </summary>
    public class EmailValidator : IValidator
    {
        #region fields

        /// <summary>
        /// Patter for email validation.
        /// </summary>
        private static readonly Regex EmailRegex = new Regex(@"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$", RegexOptions.Compiled);

        #endregion

        #region properties

        /// <summary>
        /// Gets or set validation error if exists.
        /// </summary>        
        public string Error { get; set; }

        #endregion

        #region members

        /// <summary>
        /// Validates email in <paramref name="input"/> parameter. First parameter in <paramref name="input"/> array should contain email value to validate.
        /// </summary>
        /// <param name="input">Parameter to validate.</param>
        /// <returns>True if email is valid false otherwise.</returns>
        public bool Validate(params object[] input)
        {
            // Exactly one non-null argument is required. No arguments, two arguments or a single
            // null all throw, so they never return false.
            if (input.Length != 1 || input[0] == null)
            {
                throw new ArgumentException("Input should contain just one input string.");
            }

            // Non-string values are checked through their ToString text.
            return IsValidEmail(input[0].ToString());
        }

        /// <summary>
        /// Validates email in <paramref name="emailValue"/> parameter.
        /// </summary>
        /// <param name="emailValue">Value to validate.</param>
        /// <returns>True if email is valid false otherwise.</returns>
        public static bool IsValidEmail(string emailValue)
        {
            // Null or empty text is invalid, and the regex never sees it.
            if (string.IsNullOrEmpty(emailValue))
            {
                return false;
            }

            return EmailRegex.IsMatch(emailValue);
        }

        #endregion
    }
}
