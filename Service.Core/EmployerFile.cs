/*
 * Pairs a file path with a last-modified timestamp; the constructor sets both, and both stay
 * writable.
 */
using System;

namespace Service.Core
{
internal class EmployerFile
  {
    internal string Path { get; set; }

    internal DateTime LastModified { get; set; }

    internal EmployerFile(string path, DateTime lastModified)
    {
      this.Path = path;
      this.LastModified = lastModified;
    }
  }
}
