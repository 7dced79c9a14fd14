// Namespaces que os arquivos do IN 86 importam e que não guardam tipo algum usado por eles.
namespace GaldeZa.DI.IN86.Arquivo.Wrappers { }
namespace GaldeZa.DI.IN86.Dominio.ControleProcesso { }
namespace GaldeZa.DI.IN86.Dominio.Configuracao { }
namespace GaldeZa.DI.IN86.Dominio.Geral { }
namespace GaldeZa.DI.IN86.Dominio.Confrontos { }
namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_Documentos_Fiscais_e_Similares { }
namespace GaldeZa.DI.IN43.Dominio.ArquivosDigitais.Registros { }
namespace GaldeZa.DI.Abstracoes { }
namespace GaldeZa.DI.abstracoes { }
namespace GaldeZa.DI.IN86.LinqToDB { }
namespace GaldeZa.DI.Lcdpr.LinqToDB { }
namespace GaldeZa.DI.IN86.Core { }
namespace GaldeZa.DI.IN86.Extension.Linq2db { }
namespace GaldeZa.DI.Import.SPED { }
namespace TaxPlusDocsEletronicos.DI.Arquivos { }
namespace TaxPlusDocsEletronicos.DI.MANs { }
