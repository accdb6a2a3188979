/*
 * Provides static HTTP helpers that download a response either as a string or into a file. Each
 * helper that takes proxy arguments builds an optional WebProxy from them and delegates to the
 * matching core method. Every failure is caught and reported as null or false rather than thrown.
 * It also formats a version string and checks the Windows version.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed class WebFetcher
{
	private WebFetcher()
	{
	}

	public static string GetVersionText()
	{
		// The format string comes from ResourceText and is filled with the version text from
		// CharClassifier.
		return string.Format(ResourceText.bxq(56923), CharClassifier.GetVersionText());
	}

	public static string DownloadStringWithProxy(string url, int timeout, string proxyAddress, string userName, string password, string domain)
	{
		string result;
		try
		{
			WebProxy proxy = null;
			// A proxy is built only for a non-empty address. Credentials are attached only for a
			// non-empty userName, and a non-empty domain selects the three-argument
			// NetworkCredential. A malformed address throws from the Uri constructor, and the
			// catch turns that into null.
			if (proxyAddress != null && proxyAddress.Length > 0)
			{
				proxy = new WebProxy();
				Uri address = new Uri(proxyAddress);
				proxy.Address = address;
				if (userName != null && userName.Length > 0)
				{
					if (domain != null && domain.Length > 0)
					{
						proxy.Credentials = new NetworkCredential(userName, password, domain);
					}
					else
					{
						proxy.Credentials = new NetworkCredential(userName, password);
					}
				}
			}
			result = WebFetcher.DownloadString(url, timeout, proxy);
		}
		catch
		{
			result = null;
		}
		return result;
	}

	public static string DownloadString(string url, int timeout, WebProxy proxy)
	{
		string result = null;
		WebResponse response = null;
		StreamReader reader = null;
		try
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			if (proxy != null)
			{
				request.Proxy = proxy;
			}
			// HttpWebRequest.Timeout is in milliseconds.
			request.Timeout = timeout;
			response = request.GetResponse();
			Stream stream = response.GetResponseStream();
			Encoding encoding = Encoding.GetEncoding(ResourceText.bxq(56919));
			char[] buffer = new char[256];
			reader = new StreamReader(stream, encoding);
			int count;
			// Reads at most 256 characters per pass and appends each chunk to result. Because
			// result starts as null, an empty body leaves it null, which is the same value a
			// failure returns.
			while ((count = reader.Read(buffer, 0, 256)) > 0)
			{
				string chunk = new string(buffer, 0, count);
				result += chunk;
			}
		}
		catch
		{
			// Any exception, even one raised partway through reading, discards the text read so
			// far.
			result = null;
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}
			if (response != null)
			{
				response.Close();
			}
		}
		return result;
	}

	public static string DownloadStringDefault(string url)
	{
		// Uses a 30,000 ms (30 second) timeout and no proxy.
		return WebFetcher.DownloadString(url, 30000, null);
	}

	public static bool DownloadFileWithProxy(string url, string filePath, WebFetcher.ProgressCallback progress, string proxyAddress, string userName, string password, string domain)
	{
		bool result;
		try
		{
			WebProxy proxy = null;
			if (proxyAddress != null && proxyAddress.Length > 0)
			{
				proxy = new WebProxy();
				Uri address = new Uri(proxyAddress);
				proxy.Address = address;
				if (userName != null && userName.Length > 0)
				{
					if (domain != null && domain.Length > 0)
					{
						proxy.Credentials = new NetworkCredential(userName, password, domain);
					}
					else
					{
						proxy.Credentials = new NetworkCredential(userName, password);
					}
				}
			}
			result = WebFetcher.DownloadFile(url, filePath, progress, proxy);
		}
		catch
		{
			result = false;
		}
		return result;
	}

	private static bool DownloadFile(string url, string filePath, WebFetcher.ProgressCallback progress, WebProxy proxy)
	{
		FileStream fileStream = null;
		WebResponse response = null;
		Stream stream = null;
		bool result;
		try
		{
			// FileMode.Create truncates an existing file before the request is sent, so a failed
			// request can leave behind an empty or partial file.
			fileStream = new FileStream(filePath, FileMode.Create);
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			if (proxy != null)
			{
				request.Proxy = proxy;
			}
			request.Timeout = 30000;
			response = request.GetResponse();
			// ContentLength is -1 when the server does not send it, and that value is passed to
			// the callback as totalBytes.
			long totalBytes = response.ContentLength;
			byte[] buffer = new byte[204800];
			stream = response.GetResponseStream();
			long bytesRead = 0L;
			int count;
			while ((count = stream.Read(buffer, 0, 204800)) > 0)
			{
				bytesRead += count;
				if (progress != null)
				{
					// bytesRead is the running total, and it is reported after each read but
					// before that chunk is written to the file.
					progress(bytesRead, totalBytes);
				}
				fileStream.Write(buffer, 0, count);
			}
			result = true;
		}
		catch
		{
			result = false;
		}
		finally
		{
			if (fileStream != null)
			{
				fileStream.Close();
			}
			if (stream != null)
			{
				stream.Close();
			}
			if (response != null)
			{
				response.Close();
			}
		}
		return result;
	}

	public static bool IsModernWindows()
	{
		try
		{
			OperatingSystem operatingSystem = Environment.OSVersion;
			if (operatingSystem.Platform == PlatformID.Win32NT)
			{
				// Only Win32NT with a major version above 5 counts; for example, 6.1 returns true,
				// while 5.1 and non-NT platforms return false.
				if (operatingSystem.Version.Major > 5)
				{
					return true;
				}
			}
		}
		catch
		{
		}
		return false;
	}

	public delegate void ProgressCallback(long bytesRead, long totalBytes);
}
