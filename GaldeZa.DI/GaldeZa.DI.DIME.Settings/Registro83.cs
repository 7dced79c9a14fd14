/*
 * Writes record 83 of the DIME output, one line for each of 21 fixed result-statement items, each
 * valued by summing the amounts of financial-report rows whose category code matches that item.
 * The injected store supplies both the gate flag and the rows. Three field objects are registered
 * once in the constructor and then overwritten for every item before each AppendLine call, so they
 * act as a reusable line buffer. Most items write the absolute value of their sum, or leave the
 * value empty when the sum is zero; a few items use their own rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
  /// <summary>
  /// Record type "83". It is built once with its store and fields, and Append may then be called to
  /// emit all of its lines.
  /// </summary>
  public class Registro83 : RegistroDime, IRegistroMovimentoDime
  {
    /// <summary>
    /// Source of the BalancoCheck gate and of the RelFinanceiroDocumentResultado rows read on every
    /// loop pass.
    /// </summary>
    private readonly IDimeStore _dimeStore;

    /// <summary>
    /// These three field instances are shared by every line that Append writes, so each pass must
    /// set all of them again before AppendLine.
    /// </summary>
    private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2);

    private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);

    private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

    /// <summary>
    /// The "83" passed to the base matches the quadro value written on each line. Fields are
    /// registered here, so they exist before any Append call.
    /// </summary>
    public Registro83(IDimeStore dimeStore)
      : base("83")
    {
      this._dimeStore = dimeStore;
      this.AddFields();
    }

    /// <summary>
    /// Registers the fields in the order quadro, item, total. Each is registered once, and later
    /// calls only change their Value.
    /// </summary>
    private void AddFields()
    {
      this.AddField(_quadro);
      this.AddField(_item);
      this.AddField(_valorTotal);
    }

    /// <summary>
    /// Writes nothing unless the store's balance check is on. Otherwise it always writes 21 lines
    /// in the array order below, one per item, even when an item's value stays empty.
    /// </summary>
    public override void Append(IStringBuilder stringBuilder)
    {
      if (!_dimeStore.BalancoCheck)
        return;
      // A one-element array holding a new instance, so FirstOrDefault returns that instance. The
      // Detalhamento order here sets the output line order, which runs in ascending code order.
      Demonstracao<Detalhamento<DemonstracaoResultado>[]> demonstracao = new Demonstracao<Detalhamento<DemonstracaoResultado>[]>[]
      {
        new Demonstracao<Detalhamento<DemonstracaoResultado>[]>(new Detalhamento<DemonstracaoResultado>[]
        {
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ReceitaBruta),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.DeducoesReceitaBruta),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ReceitaLiquida),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.CustoMercadoria),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.LucroBruto),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.PrejuizoBruto),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.OutrasReceitasOperacionais),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.DespesasOperacionais),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.LucroOperacional),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.PrejuizoOperacional),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ReceitasNaoOperacionais),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.DespesasNaoOperacionais),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ResultadoAntesIR),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ResultadoNegativoAntesIR),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ProvisaoIR),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ProvisaoIRArt4),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ResultadoAposIR),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ResultadoNegativoAposIR),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.ParticipacoesContribuições),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.PrejuizoExercicio),
          new Detalhamento<DemonstracaoResultado>(DemonstracaoResultado.LucroExercicio)
        })
      }.FirstOrDefault<Demonstracao<Detalhamento<DemonstracaoResultado>[]>>();
      if (demonstracao == null)
        return;
      // For each item, the value is the sum of Amount over rows whose CatCode string equals the
      // item's enum number written as text. For example, ReceitaBruta (310) matches CatCode "310".
      foreach (Detalhamento<DemonstracaoResultado> detalhamento in demonstracao.Detalhamentos)
      {
        this._quadro.Value = "83";
        // The boxed enum member goes into the item field, so the line carries the member whose
        // number is the category code.
        this._item.Value = (object) detalhamento.TipoValor;
        // Clears the total first, so a value from the previous item cannot leak into an item whose
        // case leaves the total unset.
        this._valorTotal.Value = new decimal?();
        // The rows are read from the store again on each pass. If this list is empty, every Sum
        // below returns 0.
        List<RelFinanceiroDocument> financeiroDocumentResultado = this._dimeStore.RelFinanceiroDocumentResultado;
        switch (detalhamento.TipoValor)
        {
          // The usual pattern: sum the rows and write the absolute value only when it is nonzero.
          // For example, rows "310" of -1500.00 and 200.00 sum to -1300.00, so 1300.00 is written;
          // a sum of 0 leaves the total empty.
          case DemonstracaoResultado.ReceitaBruta:
            decimal num1 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "310")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            // The sign is dropped, so a sum of -300 and a sum of 300 both write 300.
            if (Math.Abs(num1) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num1));
              break;
            }
            break;
          case DemonstracaoResultado.DeducoesReceitaBruta:
            decimal num2 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "311")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num2) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num2));
              break;
            }
            break;
          case DemonstracaoResultado.ReceitaLiquida:
            decimal num3 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "320")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num3) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num3));
              break;
            }
            break;
          case DemonstracaoResultado.CustoMercadoria:
            decimal num4 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "323")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num4) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num4));
              break;
            }
            break;
          case DemonstracaoResultado.LucroBruto:
            decimal num5 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "330")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num5) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num5));
              break;
            }
            break;
          case DemonstracaoResultado.PrejuizoBruto:
            decimal num6 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "331")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num6) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num6));
              break;
            }
            break;
          case DemonstracaoResultado.OutrasReceitasOperacionais:
            decimal num7 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "333")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num7) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num7));
              break;
            }
            break;
          case DemonstracaoResultado.DespesasOperacionais:
            decimal num8 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "335")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num8) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num8));
              break;
            }
            break;
          case DemonstracaoResultado.LucroOperacional:
            decimal num9 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "340")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num9) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num9));
              break;
            }
            break;
          case DemonstracaoResultado.PrejuizoOperacional:
            decimal num10 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "341")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num10) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num10));
              break;
            }
            break;
          case DemonstracaoResultado.ReceitasNaoOperacionais:
            decimal num11 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "343")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num11) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num11));
              break;
            }
            break;
          case DemonstracaoResultado.DespesasNaoOperacionais:
            decimal num12 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "345")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num12) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num12));
              break;
            }
            break;
          case DemonstracaoResultado.ResultadoAntesIR:
            decimal num13 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "350")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num13) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num13));
              break;
            }
            break;
          case DemonstracaoResultado.ResultadoNegativoAntesIR:
            decimal num14 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "351")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num14) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num14));
              break;
            }
            break;
          // Unlike the usual pattern, this case has no nonzero test, so a zero sum writes 0 rather
          // than leaving the total empty.
          case DemonstracaoResultado.ProvisaoIR:
            decimal num15 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "353")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            this._valorTotal.Value = new decimal?(Math.Abs(num15));
            break;
          // Like ProvisaoIR, this case always sets the total, using the absolute value of the
          // "354" sum, zero included.
          case DemonstracaoResultado.ProvisaoIRArt4:
            decimal num16 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "354")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            this._valorTotal.Value = new decimal?(Math.Abs(num16));
            break;
          case DemonstracaoResultado.ResultadoAposIR:
            decimal num17 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "360")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num17) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num17));
              break;
            }
            break;
          case DemonstracaoResultado.ResultadoNegativoAposIR:
            decimal num18 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "361")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            if (Math.Abs(num18) > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num18));
              break;
            }
            break;
          // Also unguarded: the "363" sum's absolute value is always written, including 0.
          case DemonstracaoResultado.ParticipacoesContribuições:
            decimal num19 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "363")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            this._valorTotal.Value = new decimal?(Math.Abs(num19));
            break;
          // Category "398" is also read by the LucroExercicio case below.
          case DemonstracaoResultado.PrejuizoExercicio:
            decimal num20 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "398")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            // This tests the signed sum, not its absolute value. A sum of 80 writes 80, while -80
            // or 0 leaves the total empty. Math.Abs changes nothing here because the value is
            // already positive.
            if (num20 > 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num20));
              break;
            }
            break;
          // Reads both "399" and "398", so the profit line depends on whether a loss amount
          // exists.
          case DemonstracaoResultado.LucroExercicio:
            decimal num21 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "399")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            decimal num22 = financeiroDocumentResultado.Where<RelFinanceiroDocument>((Func<RelFinanceiroDocument, bool>) (c => c.CatCode == "398")).Sum<RelFinanceiroDocument>((Func<RelFinanceiroDocument, Decimal>) (c => c.Amount));
            // The total is written when the profit sum is nonzero, or when the loss sum is exactly
            // zero. Profit 0 and loss 0 writes 0. Profit 0 and loss 80 leaves it empty. Profit
            // -500 writes 500 whatever the loss is.
            if (Math.Abs(num21) > 0M || num22 == 0M)
            {
              this._valorTotal.Value = new decimal?(Math.Abs(num21));
              break;
            }
            break;
        }
        // Called on every pass, including passes where the total stayed empty, so the line count
        // does not depend on the data.
        this.AppendLine(stringBuilder);
      }
    }

    /// <summary>
    /// Implements the movement-based overload of IRegistroMovimentoDime. It ignores the list and
    /// writes nothing, so this record's lines come only from the single-argument Append.
    /// </summary>
    public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
    {
    }

    /// <summary>
    /// Each member's number is its category code. The switch above compares CatCode with string
    /// literals of these same numbers, so changing a number here without changing the matching
    /// literal makes that item match different rows.
    /// </summary>
    public enum DemonstracaoResultado
    {
      ReceitaBruta = 310,
      DeducoesReceitaBruta = 311,
      ReceitaLiquida = 320,
      CustoMercadoria = 323,
      LucroBruto = 330,
      PrejuizoBruto = 331,
      OutrasReceitasOperacionais = 333,
      DespesasOperacionais = 335,
      LucroOperacional = 340,
      PrejuizoOperacional = 341,
      ReceitasNaoOperacionais = 343,
      DespesasNaoOperacionais = 345,
      ResultadoAntesIR = 350,
      ResultadoNegativoAntesIR = 351,
      ProvisaoIR = 353,
      ProvisaoIRArt4 = 354,
      ResultadoAposIR = 360,
      ResultadoNegativoAposIR = 361,
      ParticipacoesContribuições = 363,
      /// <summary>
      /// Both 398 and 399 take part in the LucroExercicio rule.
      /// </summary>
      PrejuizoExercicio = 398,
      LucroExercicio = 399,
    }
  }
}
