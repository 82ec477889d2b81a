/*
 * Describes one mail-subscription request for the ServerRequest base: the constructor stores URL,
 * body, address and headers and sets three tries with a wait of 5 between them, and Run starts a
 * Unity WWW post from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChimpMailResult
{
	public string status;
	public int code;
	public string name;
	public string error;
}

public class ChimpMailRequest : ServerRequest
{
	protected string m_Url;
	protected byte[] m_Data;
	protected string m_Email;
	protected Dictionary<string,string> m_Headers;

	public ChimpMailRequest(string url, byte[] data, string mail, Dictionary<string, string> headers)
	{
		m_Url = url;
		m_Data = data;
		m_Email = mail;
		Tries = 3;
		RetryWait = 5;
		m_Headers = headers;
	}

	public override bool HandleError()
	{
		try
		{
			return true;
		}
		catch (Exception)
		{
		}
		return false;
	}

	public override bool Run()
	{
		// Run returns true once the request object exists, not when the response arrives.
		Www = new WWW(m_Url, m_Data, m_Headers);
		return true;
	}

	public string GetMail()
	{
		return m_Email;
	}

	public override string ToString()
	{
		return "subscribe " + m_Email;
	}
}
