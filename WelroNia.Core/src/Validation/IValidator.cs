namespace WelroNia.Core.Validation
{
    /// <summary>
    /// Represents interface for inputt validating in order to support chaining.
    /// </summary>
    public interface IValidator
    {
        #region properties

        /// <summary>
        /// Gets or set validation error if exists.
        /// </summary>        
        string Error { get; set; }

        #endregion

        /// <summary>
        /// Validates some parameters of objects. Returns true if validation was successful false otherwise. 
        /// If false error value should have some good description of validation error.
        /// </summary>
        /// <param name="input">Item to be validated.</param>
        /// <returns>True if input was successfully validated false otherwise.</returns>
        bool Validate(params object[] input);
    }
}
