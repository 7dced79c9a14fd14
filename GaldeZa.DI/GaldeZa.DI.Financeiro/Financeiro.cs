// Cat52ImportService abre GaldeZa.DI.Financeiro, de que não usa nenhuma classe.
namespace GaldeZa.DI.Financeiro
{
}
