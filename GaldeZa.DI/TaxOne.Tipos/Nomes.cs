// GaldeZa.Tipos é a mesma biblioteca que TaxOne.Tipos: os "using GaldeZa.Tipos" chegam a ela
// pelas linhas de GlobalUsings.cs.
namespace GaldeZa.Tipos { }
