/*
 * Mutable result of validating a template: an error flag and a collection of message strings.
 */
using System.Collections.Generic;

namespace Messages.DataContracts
{
    public class TemplateValidationResult
    {
        public bool HasErrors { get; set; }

        public IReadOnlyCollection<string> Messages { get; set; }
    }
}
