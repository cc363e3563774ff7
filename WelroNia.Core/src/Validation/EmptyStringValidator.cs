namespace WelroNia.Core.Validation
{
    using System;

    /// <summary>
    /// Represents empty string validator.
    /// </summary>
    public class EmptyStringValidator : IValidator
    {
        #region properties

        /// <summary>
        /// Gets or set validation error if exists.
        /// </summary>        
        public string Error { get; set; }

        #endregion

        #region members

        /// <summary>
        /// Checks if first value in input parameter is not empty string. If value is null, plane whitespace or tabs  etc validation returns false.
        /// </summary>
        /// <param name="input">Parameter to validate.</param>
        /// <returns>False if value is empty string true otherwise.</returns>
        public bool Validate(params object[] input)
        {
            // Same argument rule as the e-mail check. A null value throws rather than returning
            // false, whatever the summary says.
            if (input.Length != 1 || input[0] == null)
            {
                throw new ArgumentException("Input should contain just one input string.");
            }

            // Whitespace-only text such as spaces or tabs counts as empty.
            return !string.IsNullOrWhiteSpace(input[0].ToString());
        }

        #endregion        
    }
}
