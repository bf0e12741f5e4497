namespace FS5PropertyControlManual
{
    /// <summary>
    /// Kind of a cell of the parameter table (ParameterCell.Type): which control the cell shows.
    /// _c42a_/_c42b_ are the button and check-box kinds under the names the table builder uses;
    /// _c42d_ is a titled group (the parameters of a group element with a description).
    /// </summary>
    internal enum CellKind
    {
        None,
        LabelCell,
        HeaderCell,
        TextBoxCell,
        ComboBoxCell,
        CheckBoxCell,
        ButtonCell,
        RadioButtonCell,
        PanelCell,
        PropertyPanel,
        MultiCell,
        GroupCornerCell,
        _c42d_,
        _c42a_ = ButtonCell,
        _c42b_ = CheckBoxCell,
    }

    /// <summary>
    /// Role of a cell in its parameter row (ParameterCell.Role): which column of the parameter it is.
    /// _c42a_ is the button column.
    /// </summary>
    internal enum CellRole
    {
        Nothing,
        DescriptionCell,
        ValueCell,
        MinMaxCell,
        UnitCell,
        ShowCell,
        PanelCell,
        _c42a_,
    }
}
