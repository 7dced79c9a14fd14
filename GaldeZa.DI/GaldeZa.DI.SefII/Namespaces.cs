// Namespaces que os registros do SEF II importam e que nenhum arquivo declara: vazios, para que os seus using resolvam.
namespace GaldeZa.DI.Sef.Validacao { }
namespace GaldeZa.DI.Sped.Campos.@base { }
namespace GaldeZa.DI.Sped.Utilitarios { }
namespace GaldeZa.DI.Sef.Campos { }
