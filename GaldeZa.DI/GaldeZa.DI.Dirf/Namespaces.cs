// Namespaces que os arquivos da DIRF e da DCTF importam e que não têm tipos próprios
namespace GaldeZa.DI.Blo { }
namespace GaldeZa.DI.TasksOne { }
namespace GaldeZa.DI.LicencaAcesso { }
namespace GaldeZa.DI.DCTF.Layout.Campos { }
namespace GaldeZa.DI.DCTF.Layout.Dados { }
namespace GaldeZa.DI.DCTF.Utils { }
namespace GaldeZa.DI.Sped.Compressao { }
namespace GaldeZa.DI.Sped.ICMS.Layout { }
