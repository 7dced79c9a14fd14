namespace GaldeZa.DI.DAI
{
    /// <summary>
    /// Like every enum in this file, numbering starts at 1, so the default value 0 matches no
    /// member.
    /// </summary>
    public enum MatrizFilialEnum
    {
        Matriz = 1,
        Filial = 2,
    }

    public enum CodSituacaoEnum
    {
        Construido = 1,
        NaoConstruido = 2,
    }

    public enum CodNaturezaEnum
    {
        Venda = 1,
        Locacao = 2,
    }

    /// <summary>
    /// Values equal the type numbers in the comments, and 21 has no member. Keep them explicit:
    /// with implicit numbering Teatro would become 21, and every later code would shift down by
    /// one.
    /// </summary>
    public enum TipoDeImovelEnum
    {
        //Tipo de Imóvel 1 – Terreno
        Terreno = 1,
        //Tipo de Imóvel 2 – Imóveis Residenciais Horizontais
        ResidencialHorizontal = 2,
        //Tipo de Imóvel 3 – Imóveis Residenciais Verticais
        ResidencialVertical = 3,
        //Tipo de Imóvel 4 – Imóvel Comercial Horizontal
        ComercialHorizontal = 4,
        //Tipo de Imóvel 5 – Imóveis Comerciais Verticais
        ComercialVertical = 5,
        //Tipo de Imóvel 6 – Barracões, Galpões, Telheiros e Congêneres
        BarracaoTelheiro = 6,
        //Tipo de Imóvel 7 - Oficina, Salões de Festa Congêneres
        Oficina = 7,
        //Tipo de Imóvel 8 - Posto de Serviços (Combustível, Lubrificantes, etc.)
        PostoDeServico = 8,
        //Tipo de Imóvel 9 - Armazéns, Silos e Depósitos em Geral
        ArmazemDeposito = 9,
        //Tipo de Imóvel 10 - Fábricas, Usinas, Indústrias em Geral
        Industria = 10,
        //Tipo de Imóvel 11 - Edifício de Garagens e Prédio Verticais Afins        
        EdificioDeGaragensPredioVertical = 11,
        //Tipo de Imóvel 12 - Templos, Capelas, Mosteiros, Abadias, Igrejas e Congêneres      
        Templo = 12,
        //Tipo de Imóvel 13 - Clubes e Similares
        Clube = 13,
        //Tipo de Imóvel 14 - Ginásios ou Estádios Desportivos
        GinasioOuEstadioEsportivo = 14,
        //Tipo de Imóvel 15 - Jóquei Clubes (Hipódromos)
        Hipodromo = 15,
        //Tipo de Imóvel 16 - Estações Ferroviárias
        EstacaoFerroviaria = 16,
        //Tipo de Imóvel 17 - Estações Rodoviárias
        EstacaoRodoviaria = 17,
        //Tipo de Imóvel 18 - Estações Metroviárias
        EstacaoMetroviaria = 18,
        //Tipo de Imóvel 19 - Aeroporto
        Aeroporto = 19,
        //Tipo de Imóvel 20 - CEASAS e Congêneres
        CentralDeAbastecimento = 20,
        //Tipo de Imóvel 22 - Teatros
        Teatro = 22,
        //Tipo de Imóvel 23 - Cinemas ou Casas de Espetáculos
        Cinema = 23,
        //Tipo de Imóvel 24 - Museus
        Museu = 24,
        //Tipo de Imóvel 25 - Parque de Diversões
        ParqueDeDiversao = 25,
        //Tipo de Imóvel 26 - Parques Zoológicos
        ParqueZoologico = 26,
        //Tipo de Imóvel 27 - Reservatórios de Água e Congêneres
        Reservatorio = 27
    }

}
