using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo;

namespace GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo
{
    /// <summary>Filtro do livro de saídas da DIRBI: entidade e período.</summary>
    public class ParametrosDoLivro
    {
        public int EntidadeId { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }

    /// <summary>Linha de saída do livro da DIRBI: o item, o CST do PIS, a situação do documento e a natureza da receita.</summary>
    public class SaidaDirb
    {
        public int DocEntry { get; set; }
        public int ObjType { get; set; }
        public string ItemCode { get; set; }
        public string CstPis { get; set; }
        public string Situacao { get; set; }
        public string CodigoNaturezaDaReceita { get; set; }
        public string DescricaoCodigoNaturezaDaReceita { get; set; }
    }

    /// <summary>Natureza da receita de um item inscrita por CST (quando a entidade considera a natureza por CST).</summary>
    public class CstCodDeNatureza
    {
        public string ItemCode { get; set; }
        public string CodigoNatureza { get; set; }
        public string DescrNatureza { get; set; }
    }

    /// <summary>Natureza da receita do cadastro do item (OITM.IncNature).</summary>
    public class NaturezaITM3
    {
        public string ItemCode { get; set; }
        public string IncNature { get; set; }
        public string Descr { get; set; }
    }
}

namespace GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico
{
    public interface ITodosOsDocumentosDaDirby
    {
        List<SaidaDirb> ObterSaidasDIRBI(ParametrosDoLivro parametros);
    }

    /// <summary>As naturezas da receita do cadastro dos itens.</summary>
    public interface ICodigoNaturezaDirbi
    {
        List<NaturezaITM3> ObterCodigoNatureza();
    }

    /// <summary>As naturezas da receita inscritas por CST para os pares (item, natureza) informados, no banco do produto.</summary>
    public interface IRelacaoCstCodDeNatureza
    {
        List<CstCodDeNatureza> ObterCodigoNatureza(List<(string ItemCode, string CodigoNatureza)> parametros, string banco);
    }
}
