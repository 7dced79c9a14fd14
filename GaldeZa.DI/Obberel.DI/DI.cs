namespace Obberel.DI
{
    /// <summary>O acesso aos dados pelo nome do framework (Obberel.DI.DI), que a DES-IF usa: é o próprio DBTaxOne.</summary>
    public class DI : GaldeZa.DI.DBTaxOne { }
}
