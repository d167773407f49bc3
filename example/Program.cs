// Does the SmartView viewer's part for the CFR System Security screen: opens it for the user named as the argument.
using System;
using System.Collections.Generic;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.AppClient;
using Kernel.Logic;
using SmartView.CustomLogic;

// The Document setter fetches all eight of these objects by name.
var screen = new ScrCFRSystemSecurityTpl01();
var objects = new Dictionary<string, object> { ["Label4"] = new Label(), ["Image1"] = new Bitmap() };
for (int i = 1; i <= 6; i++)
{
    objects["Button" + i] = new Button();
}
screen.Document = new GDocumentWrapper(new GWindow(), objects);
// Needs one argument, stored before the label text is read.
ViewerTagManager.GetTagProperty("CURRENTUSER;0", true).ValueScript = args[0];
((IDocumentLogic)screen).Startup(null);
Console.WriteLine(screen.Func____9af3048b_74df_4193_bfa2_5a69b8b0c96b(screen.GetTags9af3048b_74df_4193_bfa2_5a69b8b0c96b()));
