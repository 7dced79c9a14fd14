// Namespaces de GaldeZa.DI.Script que as procedures abrem com using.
namespace GaldeZa.DI.Script.Helpers.Obrigacao { }
