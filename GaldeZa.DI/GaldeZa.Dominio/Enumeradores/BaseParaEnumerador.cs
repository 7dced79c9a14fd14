namespace GaldeZa.Dominio.Enumeradores
{
    /// <summary>
    /// Base das tabelas de domínio cujos registros são os valores de um enumerador (TipoDemonstrativoCosif, ...).
    /// </summary>
    public abstract class BaseParaEnumerador<TEnum> where TEnum : struct
    {
    }
}
