/*
 * Base for fixed-layout text records. Each record writes one line: its marker field, then its
 * fields in list order, then any text produced by an optional callback. Subclasses register fields
 * and child records in their constructors through AddField and AddRecord, and implement Append.
 * Count goes up once per written line, and GetSum adds the direct children's counts to it.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO;

public abstract class RegistroGiaTo : IRegistroGia
{
    public abstract void Append(IStringBuilder stringBuilder);
    public virtual IList<ICampo> Campos { get; set; }
    public virtual IList<IRegistroGia> Registros { get; set; }
    public virtual int Count { get; set; }

    private readonly Alpha _registro = new Alpha("REG", 1, true);

    protected RegistroGiaTo(string registro)
    {
        _registro.Value = registro;
        Registros = new List<IRegistroGia>();

        Campos = new List<ICampo>();
    }

    /// <summary>
    /// Runs executeBefore against a separate builder before writing anything. Its text is placed
    /// after this record's own line, so children can be prepared first but still come out below
    /// their parent.
    /// </summary>
    public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
    {
        try
        {
            IStringBuilder subStringBuilder = null;

            if (executeBefore != null)
            {
                subStringBuilder = new StringBuilderSped(new System.Text.StringBuilder());
                executeBefore(subStringBuilder);
            }

            // A line break goes only between lines, so the first record in an empty builder gets
            // no leading blank line.
            if (stringBuilder.Length > 0)
                stringBuilder.Append(Environment.NewLine);

            AppendField(stringBuilder, _registro);

            foreach (var field in Campos)
            {
                try
                {
                    AppendField(stringBuilder, field);
                }
                catch (Exception e)
                {
                    // Wraps the failure with the field name. The outer catch then wraps it again
                    // with the record marker, so the error shows both.
                    throw new Exception($"Erro ao processar campo [{field.Name}]", e);
                }
            }

            if (subStringBuilder != null && subStringBuilder.Length > 0)
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(subStringBuilder);
            }

            // Count only goes up when the whole line was written; a throw above leaves it
            // unchanged.
            Count++;
        }
        catch (Exception e)
        {
            throw new Exception($"Erro ao processar registro [{_registro.Value}]", e);
        }
    }

    protected void AddRecords(List<IRegistroGia> registros)
    {
        if(registros.IsEmpty())
            return;
        
        foreach (var registro in registros)
        {
            AddRecord(registro);
        }
    }

    private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
    {
        stringBuilder.Append(campo);
    }

    protected T AddRecord<T>(T registro) where T : IRegistroGia
    {
        Registros.Add(registro);
        return registro;
    }

    protected T AddField<T>(T field) where T : ICampo
    {
        Campos.Add(field);
        return field;
    }

    public string RecordName => _registro.Value.ToString();

    /// <summary>
    /// Counts only one level down: children's own Count plus this record's, without their children.
    /// A null Registros is treated as empty.
    /// </summary>
    public long GetSum()
    {
        var somaFilhos = 0;

        foreach (var registro in Registros ?? new List<IRegistroGia>())
        {
            somaFilhos += registro.Count;
        }

        return somaFilhos + Count;
    }
}
