// Namespace que os enums da declaração de exportação importam e que não guarda tipo algum usado por eles.
namespace GaldeZa.DI.DeclaracaoExportacoes.Dominio.Entidades { }
