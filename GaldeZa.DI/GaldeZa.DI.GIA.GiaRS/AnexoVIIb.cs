/*
 * Writes one "X07B" line per CFOP for outgoing movements selected by SomenteSaidasGiaRs that have
 * a positive ICMS-ST base, totalling the base and the ST value within each CFOP. Setup matches the
 * other annexes: the constructor stores the inputs, fixes the constants, registers the fields and
 * gives the base a copy of the child list. In Append, each sorted CFOP group refills the shared
 * field objects and produces a single line, and the children are passed only that group's
 * movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoVIIb : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// Append iterates this list, while the base holds a separate copy made with ToList.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true); 
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal",  true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno",  true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        /// <summary>
        /// Four digits with zero decimals, taken from GetSequencial once per line.
        /// </summary>
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoCodigoIdentificacaoGiaRS _cfop = new NumericoCodigoIdentificacaoGiaRS("CFOP", 4);
        private readonly NumericoGiaRS _baseCalculo = new NumericoGiaRS("BaseCalculo", 13, true, true, 2);
        /// <summary>
        /// This field receives the summed ValorIcmsSt of the outgoing movements in each CFOP group.
        /// </summary>
        private readonly NumericoGiaRS _debito = new NumericoGiaRS("Credito", 13, true, true, 2);


        public AnexoVIIb(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;
            SetCamposFixos();
            AddFields();
            // The copy shares the child objects but not the list itself.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        
        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X07B";
            _qtdeOcorrencia.Value = "01";
        }

        private void AddFields()
        {
            this.AddField(_tP);
            this.AddField(_versao);
            this.AddField(_diaInicialMesReferencia);
            this.AddField(_diaFinalMesReferência);
            this.AddField(_mesEAnoDoMesReferencia);
            this.AddField(_iscricaoEstadual);
            this.AddField(_sequencia);
            this.AddField(_idRegistro);
            this.AddField(_qtdeOcorrencia);
            this.AddField(_cfop);
            this.AddField(_baseCalculo);
            this.AddField(_debito);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Example: outgoing movements with CFOP 5403 and bases 200 and 100 form one group, and
            // rows with base 0 are dropped before grouping. Grouping is by CFOP value, and the
            // groups are written in CFOP order.
            var agrupado = movimentos.SomenteSaidasGiaRs().Where(c => c.BaseIcmsSt > 0).GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop);

            foreach (var valor in agrupado)
            {
                if (valor.IsEmpty())
                    return;

                // Each group overwrites these shared fields, so the values written always belong
                // to the current CFOP.
                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                // Each CFOP line requests its own sequence number.
                _sequencia.Value = _parametroGiaRs.GetSequencial();
                _cfop.Value = valor.Key.Cfop;
                // With ST values 36 and 18, the line carries base 300.00 and debit 54.00.
                _baseCalculo.Value = valor.Sum(c => c.BaseIcmsSt);
                _debito.Value = valor.Sum(c => c.ValorIcmsSt);

                // Materialising the group as a List gives the children a List<Movimento>
                // restricted to this CFOP.
                var movimentoAgrupado = valor.ToList();

                AppendLine(stringBuilder, builder =>
                {
                    // The children are invoked inside the line-writing callback, so their output
                    // is produced once per CFOP group.
                    _registroMovimentoGias.ForEach(c => c.Append(builder, movimentoAgrupado));
                });
            }
        }
    }
}
