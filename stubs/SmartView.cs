// Stand-in of the SmartView viewer's script API, the host program that loads this screen.
// The viewer can't be had and is not rebuilt: this holds only the members that the screen script uses,
// and the plain objects that the viewer hands in (a window, a document, a label, a button, a bitmap).
using System.Collections.Generic;

namespace Graphics.Objects { }
namespace Kernel.Alarms { }
namespace Kernel.Commands { }
namespace Kernel.Net { }
namespace Kernel.Net.NetRequests { }
namespace Kernel.Tag.Statistics { }

namespace Graphics
{
    public interface IGWindow
    {
        double Width { get; set; }
        double Height { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        string Title { get; set; }
        void Maximize();
        void Minimize();
        void Restore();
        void Close();
        void Print(string title);
    }

    public interface IGDocumentWrapper
    {
        IGWindow getWindow();
        object getScriptGraphicObjectByName(string name);
    }

    public class GWindow : IGWindow
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public string Title { get; set; }
        public void Maximize() { }
        public void Minimize() { }
        public void Restore() { }
        public void Close() { }
        public void Print(string title) { }
    }

    public class GDocumentWrapper : IGDocumentWrapper
    {
        private readonly IGWindow m_oWindow;
        private readonly IDictionary<string, object> m_Objects;

        public GDocumentWrapper(IGWindow window, IDictionary<string, object> objects)
        {
            m_oWindow = window;
            m_Objects = objects;
        }

        public IGWindow getWindow()
        {
            return m_oWindow;
        }

        public object getScriptGraphicObjectByName(string name)
        {
            return m_Objects[name];
        }
    }
}

namespace Graphics.Objects.ScriptObjects
{
    public interface ILabel { }
    public interface IButton { }
    public interface IBitmap { }

    public class Label : ILabel { }
    public class Button : IButton { }
    public class Bitmap : IBitmap { }
}

namespace Kernel.Logic
{
    public interface ILogicalUnit { }

    public interface IDocumentLogic
    {
        Graphics.IGDocumentWrapper Document { set; }
        void Startup(ILogicalUnit sender);
    }
}

namespace Kernel
{
    public struct ScriptVar
    {
        private readonly string m_Text;

        private ScriptVar(string text)
        {
            m_Text = text;
        }

        public static implicit operator ScriptVar(string text)
        {
            return new ScriptVar(text);
        }

        public static ScriptVar operator +(ScriptVar left, ScriptVar right)
        {
            return new ScriptVar(left.m_Text + right.m_Text);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}

namespace Kernel.Tag
{
    public delegate void ScreenTagChangingHandler(string screenTag);
    public delegate void ScreenTagChangedHandler(string screenTag);

    public class ScriptTagWrapper
    {
        public string _Name;
    }

    public interface ITagProperty
    {
        Kernel.ScriptVar ValueScript { get; set; }
    }

    public static class ScreenTagItem
    {
        public static object NormalizeRuntimeCall(string tagName)
        {
            return Kernel.AppClient.ViewerTagManager.GetTagProperty(tagName, true).ValueScript;
        }
    }
}

namespace Kernel.AppClient
{
    public static class ViewerTagManager
    {
        private class TagProperty : Kernel.Tag.ITagProperty
        {
            public Kernel.ScriptVar ValueScript { get; set; }
        }

        private static readonly Dictionary<string, Kernel.Tag.ITagProperty> m_Tags = new Dictionary<string, Kernel.Tag.ITagProperty>();

        public static Kernel.Tag.ITagProperty GetTagProperty(string name, bool create)
        {
            if (!m_Tags.TryGetValue(name, out var tag))
            {
                tag = new TagProperty();
                m_Tags[name] = tag;
            }
            return tag;
        }
    }
}
