// Namespaces que os registros da DCI importam e que não guardam tipo algum usado por eles.
namespace GaldeZa.DI.DCI.Aplicacao { }
namespace GaldeZa.DI.DCI.Services { }
namespace GaldeZa.DI.DCI.TiposDCI { }
namespace GaldeZa.DI.Utils.ExtensionMethods { }
