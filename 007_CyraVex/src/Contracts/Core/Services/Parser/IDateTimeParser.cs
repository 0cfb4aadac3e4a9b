/*
 * Declares DateTime-to-string conversion, a bool test on a string, and string-to-DateTime
 * conversion.
 */
using System;

namespace CyraVex.Contracts.Core.Services.Parser
{
    public interface IDateTimeParser
    {
        string String(DateTime time);
        bool IsDateTime(string timeString);
        DateTime DateTime(string timeString);
    }
}
