// Namespaces que os arquivos da Dimob importam.
namespace GaldeZa.DI.Sped.Validations { }
namespace GaldeZa.DI.Sped.Validadores { }
namespace GaldeZa.DI.Hardcodes { }
