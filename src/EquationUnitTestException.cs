using System;

namespace FenvaTra

{
    /// <summary>
    /// Thrown when an equation unit test fails.
    /// </summary>
    class EquationUnitTestException : Exception
    {
        /// <summary>
        /// The equation text that failed, kept alongside the message for reporting.
        /// </summary>
        public string Equation { get; set; }

        public EquationUnitTestException(string equation, string message)
            : base(message)
        {
            this.Equation = equation;
        }
    }

}
