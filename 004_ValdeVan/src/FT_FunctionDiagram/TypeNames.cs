// The obfuscated names under which the diagram (Dsd), the lines and the editor use the signal symbol and the
// description column of a row.
global using _c321_ = FT_FunctionDiagram.DiagramSignal;
global using _c31f_ = FT_FunctionDiagram.DsdDescriptionColumn;
