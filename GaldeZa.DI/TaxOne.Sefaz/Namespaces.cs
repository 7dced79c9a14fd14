// Namespaces do TaxOne.Sefaz que os arquivos importam (using) e que não têm classes aqui.
namespace TaxOne.Sefaz.Hub.DI { }
