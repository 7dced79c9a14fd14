// Namespaces que os arquivos do SPED Contábil importam.
namespace GaldeZa.DI.SpedContabil.SaldoContabil { }
namespace GaldeZa.DI.Sped.ContabilidadeRepositorio { }
namespace GaldeZa.DI.Sped.Repositories.Interfaces { }
namespace GaldeZa.DI.EFDReinf { }
