/*
 * Reports success for a response status only when its integer value is above zero.
 */
using System.Runtime.CompilerServices;
namespace GooglePlayGames.BasicApi
{
	public class CommonTypesUtil
	{
		public CommonTypesUtil()
		{
		}

		public static bool StatusIsSuccess(ResponseStatus status)
		{
			return (int)status > 0;
		}
	}
}
