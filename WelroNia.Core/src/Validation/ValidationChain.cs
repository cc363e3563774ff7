namespace WelroNia.Core.Validation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents validation chain.
    /// </summary>
    public class ValidationChain
    {
        #region fields

        /// <summary>
        /// Holds validation actions.
        /// </summary>
        private readonly IDictionary<IValidator, Func<IValidator, bool>> _validationActions;

        #endregion

        #region constructors

        /// <summary>
        /// Default constructor. Initializes class with <paramref name="validationActions"/>.
        /// </summary>
        /// <param name="validationActions">Collection of validation objects with their chained actions</param>
        public ValidationChain(IDictionary<IValidator, Func<IValidator, bool>> validationActions)
        {
            if (validationActions == null)
            {
                throw new ArgumentNullException("validationActions");
            }

            // The dictionary is kept by reference, so entries added later take part in the next
            // Validate call.
            this._validationActions = validationActions;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets value that indicates last validation error.
        /// </summary>        
        public string Error { get; private set; }

        #endregion

        #region members

        /// <summary>
        /// Validates input fields and returns true or false depending if validation chain returns true for all objects.
        /// </summary>
        /// <returns>True if all objects are valid false otherwise.</returns>
        public bool Validate()
        {
            bool res = true;
            // The previous error is cleared so a passing run leaves Error null.
            this.Error = null;
            foreach (var validationAction in this._validationActions)
            {
                var currentValidator = validationAction.Key;
                var validationFunc = validationAction.Value;
                // Each function decides how to call its validator, for example with which input.
                // The order follows the dictionary's enumeration.
                res = validationFunc(currentValidator);
                if (!res)
                {
                    this.Error = currentValidator.Error;
                    // The first failure stops the chain. Only that validator's error is reported,
                    // and later validators are not run. An empty dictionary returns true.
                    break;
                }
            }

            return res;
        }

        #endregion
    }
}
