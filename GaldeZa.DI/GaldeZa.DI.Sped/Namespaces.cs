// Namespaces de GaldeZa.DI.Sped que os registros abrem com using.
namespace GaldeZa.DI.Sped.Settings { }
namespace GaldeZa.DI.Sped.Tabelas { }
namespace GaldeZa.DI.Sped.Helpers { }
namespace GaldeZa.DI.Sped.Registros { }
namespace GaldeZa.DI.Sped.Interfaces { }
namespace GaldeZa.DI.Sped.Utils { }
namespace GaldeZa.DI.Sped.Tabelas.FiscalEletronico { }
