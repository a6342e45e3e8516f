using System;
using System.Text.RegularExpressions;

namespace VALMETRO.Domain
{
    /// <summary>
    /// Phone number value type
    /// </summary>
    public class PhoneNumber
    {
        #region Constructors

        /// <summary>
        /// New phone number value object
        /// </summary>
        /// <param name="phoneNumber">Is being validated before accepting it</param>
        public PhoneNumber(string phoneNumber)
        {
            // Null throws an exception, while an invalid string throws ArgumentException.
            if (phoneNumber == null)
            {
                throw new ArgumentNullException("phoneNumber");
            }
            // Only plain spaces are removed. Value holds the number without them.
            phoneNumber = phoneNumber.Replace(" ", string.Empty);
            if (!IsValid(phoneNumber))
            {
                throw new ArgumentException("value is invalid", "phoneNumber");
            }
            Value = phoneNumber;
        }

        #endregion

        #region Public Properties

        ///<summary>
        /// A real string value in a phone number format
        ///</summary>
        ///<remarks>
        /// Gebruik ($VALUE) maar eerst de spaties weghalen.
        /// Verder is er een minimale tekenreeks lengte vereist
        ///</remarks>
        public string Value { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determains the veracity of a given phone number
        /// </summary>
        public static bool IsValid(string value)
        {
            if (value == null)
            {
                return false;
            }

            // IsValid strips spaces itself, so it also works when called directly on raw input.
            value = value.Replace(" ", string.Empty);
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            // Allows an optional leading + followed by digits, -, ., ( and ), with at least one
            // digit. For example "+31(0)30-1234" is accepted.
            return Regex.IsMatch(value, ValidationRegularExpressions.PhoneNumber);
        }

        #endregion
    }
}
