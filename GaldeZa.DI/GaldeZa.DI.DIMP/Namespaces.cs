// Namespace que a escrituração da DIMP abre com using sem que nada o declare.
namespace GaldeZa.Utilidades { }
