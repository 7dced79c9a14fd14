namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Indefinido is zero, so an unassigned field or default(TipoAjusteEnum) reads as Indefinido.
    /// </summary>
    public enum TipoAjusteEnum
    {
        //SPED - CÓDIGOS - OUTROS AJUSTES A CRÉDITO (código 002)
        //RICMS/SP - ART. 66, INCISO VII – ficam creditados os estabelecimentos industriais localizados no Estado DO SP pelo ICMS relativo à aquisição, não cumulativa, de veículos de carga com peso bruto total, fabricados fora do Estado, destinados as suas atividades, que sejam credores de ICMS por créditos acumulados na condição, a título de antecipação, nos termos do artigo 431
        //https://legislacao.fazenda.sp.gov.br/Paginas/RCTE-66.aspx
        Indefinido = 0,
        Cat66Sp = 1
    }
}
