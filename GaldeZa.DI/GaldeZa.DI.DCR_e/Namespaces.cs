// Namespaces que os registros e o domínio do DCR-e importam e que não guardam tipo algum usado por eles.
namespace GaldeZa.DI.EcfIntegrado.Dominio { }
namespace TaxOne.Scf.Dominio { }
namespace TaxOne.Popup.Dominio { }
namespace NFe.Dominio { }
namespace GaldeZa.DI.Sped.Coletores { }
namespace GaldeZa.DI.Sped.LinhaRegistro { }
