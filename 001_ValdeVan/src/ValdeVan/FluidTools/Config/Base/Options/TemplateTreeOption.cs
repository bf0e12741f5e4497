/*
 * Holds a TemplateTree as an editable configuration option. The default is an independent copy of
 * the initial tree, and Reset assigns a fresh copy of that default, so edits to Value never reach
 * DefaultValue. Equality and the default check compare tree contents through
 * TemplateTree.IsEqualTo. SetNewValue lets the base class install the new tree, then gives it the
 * item service that the previous tree held.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Templates;
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class TemplateTreeOption : GenericOption<TemplateTree>
  {
    public static readonly string TYPE_NAME = "template-tree";

    public TemplateTreeOption(string ident, TemplateTree value)
      : base(ident, value, value?.CreateCopy())
    {
        Editable = true;
    }

    public TemplateTreeOption(string ident, string rootNodeDisplayName, string rootNodeName)
        : this(ident, new TemplateTree(rootNodeDisplayName, rootNodeName))
    {
    }

    protected TemplateTreeOption(TemplateTreeOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new TemplateTreeOption(this);
    }

    protected override TemplateTree CreateCopyOf(TemplateTree value)
    {
      return value.CreateCopy();
    }

    public override bool IsEqualTo(IOption other)
    {
      try
      {
        TemplateTreeOption asTemplateTreeOption = other as TemplateTreeOption;
        if (asTemplateTreeOption == null)
          return false;
        if (object.ReferenceEquals((object) asTemplateTreeOption, (object) this))
          return true;
        if (Value == null && asTemplateTreeOption.Value != null)
          return false;
        if (Value != null && asTemplateTreeOption.Value == null)
          return false;
        if (Value != null && !Value.IsEqualTo(asTemplateTreeOption.Value))
          return false;
        return base.IsEqualTo(asTemplateTreeOption);
      }
      catch (Exception)
      {
      }
      return false;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<TemplateTreeOption> asTemplateTree)
        asTemplateTree.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool SetNewValue(string newValue)
    {
      // The service is read from the tree present before the call and assigned to whatever tree is
      // present after a successful call. If the old tree had no service, null is assigned.
      ITemplateItemService templateItemService = null;
      if (Value != null && Value.HasItemService)
        templateItemService = Value.ItemService;
      if (base.SetNewValue(newValue))
      {
        if (Value != null)
          Value.ItemService = templateItemService;
        return true;
      }
      return false;
    }

    public override bool IsDefaultValue()
    {
        // Compares contents rather than references, so an unchanged copy of the default still
        // counts as default.
        return Value.IsEqualTo(DefaultValue);
    }

    public override void Reset()
    {
        // A copy is assigned so that later edits to Value leave DefaultValue intact.
        Value = DefaultValue.CreateCopy();
    }

    public override string OptionTypeName()
    {
      return TYPE_NAME;
    }
  }
}
