/*
 * Unpacks a zip held in memory into a folder, entry by entry. Each entry's path is resolved
 * against the destination and must still start with it. An entry that resolves outside the folder
 * stops the extraction with InvalidOperationException.
 */
using System;
using System.IO;
using System.IO.Compression;
using Belririx.Compactacao.Interfaces;

namespace Belririx.Compactacao
{
    /// <summary>
    /// Zip files through System.IO.Compression; existing files in the destination are overwritten.
    /// </summary>
    public class CompactadorDescompactadorArquivos : ICompactadorDescompactadorArquivos
    {
        public void DescompactarPasta(byte[] conteudoCompactado, string caminhoPastaDestino)
        {
            // The trailing separator is added so that a folder such as Templates2 beside Templates
            // does not pass the prefix test.
            var pastaCompleta = Path.GetFullPath(caminhoPastaDestino).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (var zip = new ZipArchive(new MemoryStream(conteudoCompactado), ZipArchiveMode.Read))
            {
                foreach (var entrada in zip.Entries)
                {
                    var destino = Path.GetFullPath(Path.Combine(pastaCompleta, entrada.FullName));

                    if (!destino.StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException("O pacote contém um arquivo fora da pasta de destino.");

                    Directory.CreateDirectory(Path.GetDirectoryName(destino));

                    // Entries with an empty Name are folder entries, and the CreateDirectory above
                    // is all they need.
                    if (entrada.Name.Length > 0)
                        entrada.ExtractToFile(destino, true);
                }
            }
        }
    }
}
