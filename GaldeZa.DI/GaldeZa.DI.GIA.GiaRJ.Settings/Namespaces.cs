// Namespaces que os arquivos da GIA-RJ importam.
namespace GaldeZa.DI.Contabilidade { }
namespace GaldeZa.DI.GIA.GiaRJ.FieldsAttribute { }
namespace GaldeZa.DI.GIA.GiaSP.Registros { }
namespace GaldeZa.DI.Sped.MySped { }
