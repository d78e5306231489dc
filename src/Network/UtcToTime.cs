/*
 * Converts a date to seconds since 1970-01-01 UTC.
 */
using System;

public static class UtcToTime
{
    public static double Timestamp(DateTime date)
    {
        return (date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
