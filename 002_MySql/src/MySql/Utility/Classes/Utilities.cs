using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;

namespace MySql.Utility.Classes
{
  /// <summary>
  /// Helper methods shared by the installer and its tools.
  /// </summary>
  public static class Utilities
  {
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
