// Namespaces que os arquivos importam (using) e que ainda não têm classes aqui.
namespace GaldeZa.DI.DataBaseUpdates { }
namespace GaldeZa.DI.Database { }
namespace GaldeZa.DI.Database.Bd { }
