/*
 * Maps the abstract SymmetricAlgorithm type to AesCryptoServiceProvider through a
 * dependency-injection registry, so consumers receive AES.
 */
using System.Security.Cryptography;
using CyraVex.Contracts.Core.DI;

namespace CyraVex.Core.Services.ProjectImportExport.Aes.DI
{
    public class AesRegistry : Registry
    {
        public AesRegistry()
        {
            For<SymmetricAlgorithm>().Use<AesCryptoServiceProvider>();
        }
    }
}
