// Namespaces que os registros da DAC importam.
namespace GaldeZa.DI.DAC.Extentions { }
namespace GaldeZa.DI.DAC.Extenstions { }
namespace GaldeZa.DI.DAC.Enums { }
namespace GaldeZa.DI.DAC.Registros.Extentions { }
namespace GaldeZa.DI.Sped.Enuns { }
