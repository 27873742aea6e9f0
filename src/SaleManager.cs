using System;

/// <summary>
/// The store runs its sale on these days of the week.
/// </summary>
public static class SaleManager
{
	public static DayOfWeek[] SaleDays = { DayOfWeek.Saturday, DayOfWeek.Sunday };

	public static bool IsSaleDay()
	{
		return Array.IndexOf(SaleDays, DateTime.Now.DayOfWeek) >= 0;
	}
}
