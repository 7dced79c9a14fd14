// Namespaces que os arquivos importam (using) e que ainda não têm classes aqui.
namespace Conexao { }
