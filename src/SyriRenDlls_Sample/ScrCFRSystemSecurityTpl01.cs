/*
 * Screen logic for one window: the Document setter stores the host window in a static field and
 * fetches this screen's named label, buttons and image, and the static window members forward to
 * that stored window. Screen tag expressions are resolved through getScreenTag, with any failure
 * turned into a null result. The two change events keep each handler at most once by removing
 * matching delegates before adding. One script binding builds a "Current user: " text from a
 * single viewer tag, and Startup hands control to a service client helper.
 */
using Graphics;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel;
using Kernel.Alarms;
using Kernel.AppClient;
using Kernel.Commands;
using Kernel.Logic;
using Kernel.Net;
using Kernel.Net.NetRequests;
using Kernel.Tag;
using Kernel.Tag.Statistics;
using System;
using System.Linq;

/*----- Custom Engineering Section (Section vía) -----*/
using Microsoft.Win32;


/*-----------------------------------------------------*/

namespace SmartView.CustomLogic 
{
    public class ScrCFRSystemSecurityTpl01: IDocumentLogic
    {
        /// <summary>
        /// Static, so every instance shares one window and the most recent Document assignment
        /// wins; the static Width, Height, Left, Top, Title and window-action members dereference
        /// it and throw a NullReferenceException if called before Document is set.
        /// </summary>
        private static IGWindow m_oWindow = null;
		
		private ILabel m_Label4 = null;
		private IButton m_Button4 = null;
		private IButton m_Button5 = null;
		private IButton m_Button3 = null;
		private IButton m_Button2 = null;
		private IButton m_Button6 = null;
		private IButton m_Button1 = null;
		private IBitmap m_Image1 = null;
 
        public IGDocumentWrapper Document
        {
            set
            {
                m_oWindow = value.getWindow();

				// Each lookup uses the object's name on the screen; an explicit cast throws
				// InvalidCastException if the named object has another type, while a null lookup
				// result stays null in the field.
				m_Label4 = (ILabel)value.getScriptGraphicObjectByName("Label4");
				m_Button4 = (IButton)value.getScriptGraphicObjectByName("Button4");
				m_Button5 = (IButton)value.getScriptGraphicObjectByName("Button5");
				m_Button3 = (IButton)value.getScriptGraphicObjectByName("Button3");
				m_Button2 = (IButton)value.getScriptGraphicObjectByName("Button2");
				m_Button6 = (IButton)value.getScriptGraphicObjectByName("Button6");
				m_Button1 = (IButton)value.getScriptGraphicObjectByName("Button1");
				m_Image1 = (IBitmap)value.getScriptGraphicObjectByName("Image1");
				
            }
        }

        private static IGWindow Window
        {
            get
            {
                return m_oWindow;
            }
            
        }

        /// <summary>
        /// Reads and writes go straight to the stored window, so a value set here is visible
        /// through every instance.
        /// </summary>
        private static double Width
        {
            get
            {
                return m_oWindow.Width;
            }
            set
            {
                m_oWindow.Width = value;
            }
        }

        private static double Height
        {
            get
            {
                return m_oWindow.Height;
            }
            set
            {
                m_oWindow.Height = value;
            }
        }

        private static double Left
        {
            get
            {
                return m_oWindow.Left;
            }
            set
            {
                m_oWindow.Left = value;
            }
        }

        private static double Top
        {
            get
            {
                return m_oWindow.Top;
            }
            set
            {
                m_oWindow.Top = value;
            }
        }

        private static string Title
        {
            get
            {
                return m_oWindow.Title;
            }
            set
            {
                m_oWindow.Title = value;
            }
        }

        private static void Maximize()
        {
            m_oWindow.Maximize();
        }

        private static void Minimize()
        {
            m_oWindow.Minimize();
        }

        private static void Restore()
        {
            m_oWindow.Restore();
        }

        private static void Close()
        {
            m_oWindow.Close();
        }

        private static void Print(string title)
        {
            m_oWindow.Print(title);
        }

        private ILabel Label4
        {
            get
            {
                return m_Label4;
            }
        }

        private IButton Button4
        {
            get
            {
                return m_Button4;
            }
        }

        private IButton Button5
        {
            get
            {
                return m_Button5;
            }
        }

        private IButton Button3
        {
            get
            {
                return m_Button3;
            }
        }

        private IButton Button2
        {
            get
            {
                return m_Button2;
            }
        }

        private IButton Button6
        {
            get
            {
                return m_Button6;
            }
        }

        private IButton Button1
        {
            get
            {
                return m_Button1;
            }
        }

        private IBitmap Image1
        {
            get
            {
                return m_Image1;
            }
        }

        public void setScreenTag( string varName , ScriptTagWrapper tag ) 
        {

        }

        /// <summary>
        /// Always returns null, so any caller reading a member of the result, such as
        /// getScreenTagValue, fails and falls into its catch.
        /// </summary>
        public ScriptTagWrapper getScreenTag( string varName ) 
        {
            return null;
        }

        public object getScreenTagValue(string screenTagExpr)
        {
            try
            {
                // Example: "#Tag1.Value" splits into ["#Tag1", "Value"]; without a dot the whole
                // expression is the single part.
                string[] parts = { screenTagExpr };
                if(screenTagExpr.Contains('.'))
                {
                    parts = screenTagExpr.Split('.');
                }
                // Replace strips every '#' in the first part, not only a leading one, before the
                // name is looked up.
                string screenTagName = getScreenTag(parts[0].Replace("#", ""))._Name;
                // Keeps only the text after the last '/', so a returned name "Area/Sub/Tag1" gives
                // "Tag1", and the remaining parts are re-joined to make "Tag1.Value".
                string res = screenTagName.Split('/').Last();
                if(parts.Length > 1)
                {
                    for (int i = 1; i < parts.Length; i++)
                    {
                        res += "." + parts[i];
                    }
                }
           
                return ScreenTagItem.NormalizeRuntimeCall(res);
            }
            catch { }
            return null;
        }


        public event ScreenTagChangingHandler ScreenTagChanging;

        /// <summary>
        /// With no subscribers the handler is simply added; otherwise every matching copy is
        /// removed first, so after this call the handler is subscribed exactly once.
        /// </summary>
        public void RegisterOnScreenTagChanging( ScreenTagChangingHandler handler )
        {
            // avoid handler duplication
            if(this.ScreenTagChanging == null)
            {
                this.ScreenTagChanging += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanging(handler);
                this.ScreenTagChanging += handler;
            }
        }

        public void UnregisterOnScreenTagChanging( ScreenTagChangingHandler handler )
        {
            if(this.ScreenTagChanging != null)
            {
                // GetInvocationList returns an array copy, so removing delegates from the event
                // inside this loop does not disturb the iteration.
                foreach(var listener in this.ScreenTagChanging.GetInvocationList())
                {
                    // Matching on Method and Target also catches separate delegate instances that
                    // wrap the same method on the same object, which a plain -= of handler would
                    // also remove one of.
                    if (listener.Method == handler.Method && listener.Target == handler.Target)
                    {
                        this.ScreenTagChanging -= (listener as ScreenTagChangingHandler);
                    }
                }
            }
        }

        private void OnScreenTagChanging(string screenTag)
        {
            // Does nothing when no handler is subscribed.
            if (this.ScreenTagChanging != null)
                ScreenTagChanging(screenTag);
        }



        public event ScreenTagChangedHandler ScreenTagChanged;

        /// <summary>
        /// Same at-most-once rule as the changing event: matching handlers are removed before the
        /// new one is added.
        /// </summary>
        public void RegisterOnScreenTagChanged( ScreenTagChangedHandler handler )
        {
            // avoid handler duplication
            if(this.ScreenTagChanged == null)
            {
                this.ScreenTagChanged += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanged(handler);
                this.ScreenTagChanged += handler;
            }
        }

        public void UnregisterOnScreenTagChanged( ScreenTagChangedHandler handler )
        {
            if(this.ScreenTagChanged != null)
            {
                // Same snapshot removal as the changing event, comparing method and target.
                foreach(var listener in this.ScreenTagChanged.GetInvocationList())
                {
                    if (listener.Method == handler.Method && listener.Target == handler.Target)
                    {
                        this.ScreenTagChanged -= (listener as ScreenTagChangedHandler);
                    }
                }
            }
        }

        private void OnScreenTagChanged(string screenTag)
        {
            // Does nothing when no handler is subscribed.
            if (this.ScreenTagChanged != null)
                ScreenTagChanged(screenTag);
        }


        /// <summary>
        /// Element 0 is the tag returned by the GetTags method with the same suffix; the cast binds
        /// before +, so the prefix is a ScriptVar and ScriptVar's addition joins it with the tag's
        /// script value.
        /// </summary>
        public Object Func____9af3048b_74df_4193_bfa2_5a69b8b0c96b(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return (ScriptVar)"Current user: " + Dynamic_Tag_Var_For_Script[0].ValueScript; 
        }

        public ITagProperty[] GetTags9af3048b_74df_4193_bfa2_5a69b8b0c96b()
        {
            // Supplies the one tag read by the matching Func method, requested by the name
            // "CURRENTUSER;0".
            return new ITagProperty[1]{ ViewerTagManager.GetTagProperty("CURRENTUSER;0", true)};
        }

        public ITagProperty[] GetScreenTags9af3048b_74df_4193_bfa2_5a69b8b0c96b()
        {
            // Returns an empty array rather than null, so a caller can iterate it without a null
            // check.
            return new ITagProperty[0];
        }
        /*------Custom_Engineering_Section_(Section_via)-------*/




        public void Startup( ILogicalUnit sender )
        {
            // Startup does only this: it runs the service client with the label "Startup".
            RunServiceClientHelper.RunServiceClient("Startup");
        }

        static bool IsRunningWeb = false;
    }
}
