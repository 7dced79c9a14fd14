// Namespaces que a DAPI abre com using sem que nada os declare.
namespace GaldeZa.DI.FCP { }
namespace GaldeZa.DI.Obrigacao { }
namespace GaldeZa.DI.DAPI.Settings.Extentions { }
