/*
 * Defines four ordered tier levels, usable only inside this assembly.
 */
namespace Ranking
{
	internal enum Tier
	{
		/// <summary>
		/// Members take implicit values 0 through 3 in declaration order.
		/// </summary>
		Tier0,
		Tier1,
		Tier2,
		Tier3
	}

}
