using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using NTPService_Time;
using UnityEngine;

/// <summary>
/// On start, logs the value returned by NtpClient.GetNetworkTime; the IEnumerator method instead
/// reads a daytime-protocol reply over TCP and logs it as UTC and local time.
/// </summary>
public class TimeServer : XCSingletonSeamless<TimeServer>{

	private void Start() 
	{
		ConnectTimeServer();
	}
	
	private void Update() 
	{
		
	}
	
	private void ConnectTimeServer()
	{
		Debug.Log("Current Time : " + NTPService_Time.NtpClient.GetNetworkTime());		
	}
	
	private IEnumerator OnConnectTimeServer() 
	{
		//how to get UTC time
		TcpClient tsc = new TcpClient("time-b.nist.gov", 13);
		tsc.ReceiveTimeout = 3000;
		while (!tsc.Connected) 
		{
			yield return null;
		}
		
		if (tsc.Connected) 
		{
			NetworkStream dataStream = tsc.GetStream();
			StreamReader _read = new StreamReader(dataStream);
			
			string response;
			// ReadToEnd blocks until the server closes the connection or the 3000 ms receive
			// timeout passes.
			response = _read.ReadToEnd().Trim();
			String [] subst = response.Split(' ');
			
			// 배열의 순서대로 시간이 나타난다
			for(int i = 0; i < subst.Length; ++i)
			{
				Debug.Log("result : " + subst[i]);
			}
			
			tsc.Close();

			// Joins the second and third space-separated tokens of the reply as date and time, so
			// a reply with fewer than three tokens makes the indexing throw.
			Debug.Log("current UTC Time : " + subst[1] + "T" + subst[2]);

			//time string converting to DateTime
			DateTime utcTime = Convert.ToDateTime(subst[1] + "T" + subst[2]);
			Debug.Log("current Local Time : " + utcTime.ToLocalTime());

		}
	}	
}
