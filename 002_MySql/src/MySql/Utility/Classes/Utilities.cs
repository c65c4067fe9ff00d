using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace MySql.Utility.Classes
{
  /// <summary>
  /// Helper methods shared by the installer and its tools.
  /// </summary>
  public static class Utilities
  {
    /// <summary>
    /// Deletes a folder with its contents, trying again while files are locked.
    /// </summary>
    /// <param name="directoryPath">The folder; nothing is done when it does not exist.</param>
    /// <param name="maxTries">How many times to try.</param>
    /// <param name="waitMilliseconds">How long to wait before the next try.</param>
    /// <param name="waitIncreaseMilliseconds">How much longer each following wait is.</param>
    /// <param name="errorMessage">The error of the last try, or null when the folder is gone.</param>
    public static void DeleteDirectory(string directoryPath, int maxTries, int waitMilliseconds, int waitIncreaseMilliseconds, out string errorMessage)
    {
      errorMessage = null;
      for (var attempt = 1; attempt <= maxTries && Directory.Exists(directoryPath); attempt++)
      {
        try
        {
          Directory.Delete(directoryPath, true);
          errorMessage = null;
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
          errorMessage = $"The folder {directoryPath} could not be deleted: {ex.Message}";
          Thread.Sleep(waitMilliseconds + (attempt - 1) * waitIncreaseMilliseconds);
        }
      }
    }

    /// <summary>
    /// Opens an address in the user's web browser.
    /// </summary>
    public static void OpenBrowser(string url)
    {
      // Mono's shell execute finds no handler for an address, so on Unix the desktop's opener is called.
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        System.Diagnostics.Process.Start("xdg-open", url);
      }
      else
      {
        System.Diagnostics.Process.Start(url);
      }
    }

    /// <summary>
    /// Extracts a package from a zip archive and deletes the archive.
    /// </summary>
    /// <param name="archiveFile">The zip archive.</param>
    /// <param name="destinationFolder">The folder where the archive is extracted.</param>
    /// <returns>The path of the extracted .msi package.</returns>
    public static string ExtractMsiAndDeleteArchive(string archiveFile, string destinationFolder)
    {
      ZipFile.ExtractToDirectory(archiveFile, destinationFolder);
      File.Delete(archiveFile);
      var msiFile = Directory.GetFiles(destinationFolder, "*.msi", SearchOption.AllDirectories).FirstOrDefault();
      if (msiFile == null)
      {
        throw new FileNotFoundException("The downloaded archive holds no .msi package.", archiveFile);
      }

      return msiFile;
    }

    /// <summary>
    /// Gets the SHA-1 digest of a file as lowercase hexadecimal text.
    /// </summary>
    public static string GetSha1Hash(string filePath)
    {
      using (var algorithm = SHA1.Create())
      {
        return GetFileHash(algorithm, filePath);
      }
    }

    /// <summary>
    /// Gets the SHA-256 digest of a file as lowercase hexadecimal text.
    /// </summary>
    public static string GetSha256HashUsingHashingKey(string filePath)
    {
      using (var algorithm = SHA256.Create())
      {
        return GetFileHash(algorithm, filePath);
      }
    }

    private static string GetFileHash(HashAlgorithm algorithm, string filePath)
    {
      using (var stream = File.OpenRead(filePath))
      {
        return BitConverter.ToString(algorithm.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
      }
    }
  }
}
