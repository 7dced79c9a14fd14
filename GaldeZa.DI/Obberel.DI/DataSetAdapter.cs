// Namespace que os arquivos de 006_DI abrem com using.
namespace Obberel.DI.DataSetAdapter { }
