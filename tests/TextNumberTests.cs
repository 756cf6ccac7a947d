/*
 * Checks number-to-text formatting across magnitudes, ending the play session after each case.
 * Values below 1000 are truncated, so 999.9 gives "999". Larger values use K, M, B and T, then
 * two-letter suffixes from aa at 1e15, one letter step per factor of 1000.
 */
using System;
using Xunit;

public class TextNumberTests : IDisposable
{
    public void Dispose()
    {
        Play.End();
    }

    // Mono prints doubles with 15 significant digits, so from 1e15 up they come as d.dddE+XX.
    [Theory]
    [InlineData(0, "0")]
    [InlineData(999.9, "999")]
    [InlineData(1234, "1.23  K ")]
    [InlineData(12345, "12.34  K ")]
    [InlineData(123456, "123.45  K ")]
    [InlineData(1234567, "1.23  M ")]
    [InlineData(12345678901, "12.34  B ")]
    [InlineData(123456789012345, "123.45  T ")]
    [InlineData(1e15, "1.00  aa")]
    [InlineData(1.5e15, "1.50  aa")]
    [InlineData(1234567890123456, "1.23  aa")]
    [InlineData(1e16, "10.00  aa")]
    [InlineData(1.2e16, "12.00  aa")]
    [InlineData(1.23e16, "12.30  aa")]
    [InlineData(1.234e16, "12.34  aa")]
    [InlineData(1e17, "100.00  aa")]
    [InlineData(1.2e17, "120.00  aa")]
    [InlineData(1.23e17, "123.00  aa")]
    [InlineData(1.234e17, "123.40  aa")]
    [InlineData(1.2345e20, "123.45  ab")]
    [InlineData(1e93, "1.00  ba")]
    [InlineData(1e171, "1.00  ca")]
    public void NumbersShowThreeSignificantShapesWithALetterSuffix(double number, string text)
    {
        // For example, ab starts at 1e18, so 1.2345e20 is 123.45 ab. az is reached at 1e90 and ba
        // at 1e93, and ca follows 26 steps later at 1e171.
        Assert.Equal(text, Play.Start().TextNumber(number));
    }
}
