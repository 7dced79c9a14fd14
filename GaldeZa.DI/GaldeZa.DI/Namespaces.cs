// Namespaces que os arquivos importam (using) e que ainda não têm classes aqui.
namespace GaldeZa.DI.DataBaseUpdates { }
namespace GaldeZa.DI.Database { }
namespace GaldeZa.DI.Database.Bd { }
namespace GaldeZa.DI.NotaModelo22 { }
namespace GaldeZa.DI.Exceptions { }
namespace GaldeZa.DI.Rotinas { }
namespace GaldeZa.DI.Settings { }
namespace GaldeZa.DI.Dimensions { }
