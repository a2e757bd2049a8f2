using UnityEngine;

public class TimeUtils {
	public TimeUtils()
	{

	}
	/// <summary>
	/// 通用时间计算转换器 以小时分钟表示
	/// 这里最大值就是99小时
	/// </summary>
	/// <returns>The to time.</returns>
	/// <param name="time">Time.</param>
	public static string secToTime(int time)
	{
		string timeStr = null;
		int hour=0;
		int minute=0;
		int second=0;
		//数值有效性检查
		if(time<=0)
		{
			// Zero or negative input gives "00:00".
			return "00:00";
		}
		//计算 分
		minute = time/60;
		// Under an hour gives mm:ss, e.g. 125 gives "02:05"; otherwise hh:mm:ss, e.g. 3725 gives
		// "01:02:05".
		if(minute<60)
		{
			//根据秒 来计算
			second = time%60;
			timeStr = unitFormat(minute)+":"+unitFormat(second);
		}else
		{
			hour = minute/60;
			// 100 hours or more is capped at "99:59:59".
			if(hour>99)
			{return "99:59:59";}
			minute = minute%60;
			   //根据分钟计算
			   //秒
			   second = time-hour*3600-minute*60;
			   timeStr = unitFormat(hour)+":"+unitFormat(minute)+":"+unitFormat(second);
		}
		return timeStr;
	}

	/// <summary>
	/// 整数倒换时间小于10的修改加 0
	/// </summary>
	/// <returns>The format.</returns>
	/// <param name="i">The index.</param>
	public static string unitFormat(int i)
	{
		string retStr = null;
		// Negative values are not padded.
		if(i>=0 && i<10)
			retStr = "0"+i;
		else
			retStr = string.Empty+i;
		return retStr;
	}
}
