/*
 * Downloads the platform's content archive over HTTP into a zip file in MyDocuments and, in a
 * separate call, extracts it into the folder named by Constants.FileDirectory. DownloadFiles
 * streams the response body to disk in 4 KB chunks and publishes DownloadProgress as a percentage
 * when the server sends a Content-Length. It uses IsBusy and IsDownloading to refuse overlapping
 * runs. UnzipFiles reads the file DownloadFiles wrote, so it has to run after a successful
 * download. Both methods report failure by returning false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Guide.Helpers;
using MvvmHelpers;
using Realms;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Security.Cryptography;
using System.IO;

namespace Guide.ViewModels
{
	public class DownloadViewModel : MyViewModel
	{
		double downloadProgress;
		public double DownloadProgress {
			get { return downloadProgress; }
			set { SetProperty(ref downloadProgress, value);}
		}

		bool isDownloading;
		public bool IsDownloading {
			get { return isDownloading; }
			set { SetProperty(ref isDownloading, value);}
		}

		/// <summary>
		/// Taken from the GUIDE_CONTENT_URL environment variable when it is set. The archive name
		/// is appended by plain string concatenation, so the value must end with a slash.
		/// </summary>
		private string serverURL = Environment.GetEnvironmentVariable("GUIDE_CONTENT_URL") ?? "https://downloads.example/files/";

		HttpClient _client;
		string downloadFilePath;
		string downloadFolderPath;

		public DownloadViewModel() 
		{
			// One client is created per view model and reused across downloads, and every request
			// sends the gzip Accept-Encoding header.
			_client = new HttpClient();
            _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
			var fileName = "download.zip";
			// The archive and the extraction folder sit side by side directly under MyDocuments.
			downloadFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName);
			downloadFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Constants.FileDirectory);
			Console.WriteLine(downloadFolderPath);
		}

		ICommand downloadCommand;
		public ICommand LoadCommand
		{
			// Created lazily on first access. The bool from DownloadFiles is discarded, so command
			// callers learn the outcome only through the bound properties.
			get { return downloadCommand ?? (downloadCommand = new Command(async (f) => await DownloadFiles())); }
		}

		/// <summary>
		/// Returns false when a download is already running or the download failed.
		/// </summary>
		public async Task<bool> DownloadFiles()
		{
			// Both flags are checked because UnzipFiles also sets IsBusy. A call made while either
			// flag is set returns false without touching the file.
			if(IsBusy)
				return false;
			if(IsDownloading)
				return false;
			var cts = new CancellationTokenSource();

			IsBusy = true;
			IsDownloading = true;

			// The platform picks the archive: iOS gets ios.zip, Android gets android.zip, and any
			// other platform keeps content.zip.
			var fileURL = serverURL + "content.zip";
			if(Device.RuntimePlatform == "iOS")
			{
				fileURL = serverURL + "ios.zip";
			}
			if(Device.RuntimePlatform == "Android")
			{
				fileURL = serverURL + "android.zip";
			}

			try
			{
				// ResponseHeadersRead returns as soon as the headers arrive, so the body is read
				// from the stream below instead of being buffered in memory first.
				var response = await _client.GetAsync(fileURL, HttpCompletionOption.ResponseHeadersRead, cts.Token);
				if (!response.IsSuccessStatusCode)
					throw new Exception(String.Format(
						"The request returned with HTTP status code {0}", response.StatusCode));
			

				// A missing Content-Length becomes -1, which turns off progress reporting but does
				// not stop the download.
				var total = response.Content.Headers.ContentLength.GetValueOrDefault(-1L);
				var canSendProgress = total != -1L;


				// Create truncates, so a shorter download than the existing file leaves no old
				// trailing bytes.
				using (var fileStream = new FileStream(downloadFilePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096))
				using (var stream = await response.Content.ReadAsStreamAsync())
				{

					var totalRead = 0L;
					var buffer = new byte[4096];
					var isMoreDataToRead = true;

					do
					{
						cts.Token.ThrowIfCancellationRequested();

						var read = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token);

						// A zero-byte read marks the end of the stream and ends the loop.
						if (read == 0)
						{
							isMoreDataToRead = false;
						}
						else
						{
							await fileStream.WriteAsync(buffer, 0, read);

							totalRead += read;

							if (canSendProgress)
							{
								// The percentage runs from 0 to 100. For example, with a total of
								// 2,000,000 bytes and 500,000 read, progress is 500000 / 2000000 ×
								// 100 = 25.
								var newProgress = (totalRead * 1.0) / (total * 1.0) * 100;
								DownloadProgress = newProgress;
							}
						}
					}
					while (isMoreDataToRead);
				}
			}
			catch (Exception)
			{
				// Any failure, including the non-success status thrown above, is reported as
				// false, and the finally block still clears both flags.
				return false;
			}
			finally
			{
				// Cleared in every outcome, so a later call is not refused.
				IsBusy = false;
				IsDownloading = false;
			}

			return true;
		}

		/// <summary>
		/// Replaces the content folder with the contents of the downloaded archive. A missing or
		/// unreadable archive, or any IO error, yields false.
		/// </summary>
		public async Task<bool> UnzipFiles()
		{
			try  
			{
				IsBusy = true;
				// Remove directory if exists
				if (Directory.Exists(downloadFolderPath))
				    Directory.Delete(downloadFolderPath, true);
				
				// The old folder is deleted first because ExtractToDirectory throws when a file it
				// would write already exists.
				using(var archive = ZipFile.Open(downloadFilePath, ZipArchiveMode.Read))
				{
					archive.ExtractToDirectory(downloadFolderPath);
				}
				await Task.Delay(100);
			}
			catch(Exception)
			{
				return false;
			}
			finally
			{
				// Only IsBusy is reset here, because this method never sets IsDownloading.
				IsBusy = false;
			}
			return true;
		}

        
	}
}
