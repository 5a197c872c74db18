/*
 * Extender that puts up to two sound-curve Flash objects, a model curve and a user curve, on the
 * page and feeds them curve data held as state values. In pre-render, RegisterClientScript builds
 * one startup script that, on the first client load, calls sc_insert_generic for each enabled
 * curve and then, after 500 ms, runs the draw call built for the user curve. The model curve's
 * basic and wave strings, its color and both fixed object ids reach the client behavior as
 * properties, while the user curve's strings and color appear only inside the script text. The
 * designer class at the end adds nothing to ControlDesigner.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls {
    [ToolboxData("<{0}:SoundCurvesExtender runat=server></{0}:SoundCurvesExtender>")]
    [ClientScriptResource("Selvivik.Web.WebControls.SoundCurvesExtenderBehavior", "Selvivik.Web.WebControls.SoundCurves.SoundCurvesExtender.SoundCurvesExtenderBehavior.js")]
    [TargetControlType(typeof(Control))]
    [Designer(typeof(SoundCurvesExtenderDesigner))]
    public class SoundCurvesExtender: AjaxExtenderControlBase {
        /// <summary>
        /// do draw the model sound curve
        /// </summary>
        public bool IsDrawModelSoundCurve {
            // Off by default; while false no insert call is written for the model curve.
            get {
                return this.GetStateValue<bool>("IsDrawModelSoundCurve", false);
            }
            set {
                this.SetStateValue<bool>("IsDrawModelSoundCurve", value);
            }
        }

        /// <summary>
        /// do draw the user sound curve
        /// </summary>
        public bool IsDrawUserSoundCurve {
            // Off by default; while false the user curve gets neither an insert call nor a draw
            // call.
            get {
                return this.GetStateValue<bool>("IsDrawUserSoundCurve", false);
            }
            set {
                this.SetStateValue<bool>("IsDrawUserSoundCurve", value);
            }
        }

        /// <summary>
        /// the model stree sound curve basic
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("basic")]
        public string ModelParameterCurveBasic {
            get {
                // Stored under a key that differs from the property name; empty means no data was
                // set.
                return this.GetStateValue<string>("ModelParamTabCourbeF", string.Empty);
            }
            set {
                this.SetStateValue<string>("ModelParamTabCourbeF", value);
            }
        }

        /// <summary>
        /// the model stree sound curve wave
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("wave")]
        public string ModelParameterCurveWave {
            get {
                return this.GetStateValue<string>("ModelParamTabCourbeW", string.Empty);
            }
            set {
                this.SetStateValue<string>("ModelParamTabCourbeW", value);
            }
        }

        /// <summary>
        /// the user stree sound curve basic
        /// </summary>
        public string UserParameterCurveBasic {
            get {
                return this.GetStateValue<string>("UserParamTabCourbeF", string.Empty);
            }
            set {
                this.SetStateValue<string>("UserParamTabCourbeF", value);
            }
        }

        /// <summary>
        /// the user stree sound curve wave
        /// </summary>
        public string UserParameterCurveWave {
            get {
                return this.GetStateValue<string>("UserParamTabCourbeW", string.Empty);
            }
            set {
                this.SetStateValue<string>("UserParamTabCourbeW", value);
            }
        }

        /// <summary>
        /// the curves' color, hex value
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("color")]
        public string ModelCurveColor {
            get {
                // Hex digits without a leading #, e.g. 73D693; model and user colors share this
                // default.
                return this.GetStateValue<string>("ModelCurveColor", "73D693");
            }
            set {
                this.SetStateValue<string>("ModelCurveColor", value);
            }
        }

        /// <summary>
        /// the curves' color, hex value
        /// </summary>
        public string UserCurveColor {
            get {
                // Unlike the model color, this value is not a client property; it reaches the
                // client only as the last argument of sc_draw_generic.
                return this.GetStateValue<string>("UserCurveColor", "73D693");
            }
            set {
                this.SetStateValue<string>("UserCurveColor", value);
            }
        }

        /// <summary>
        /// path for the containing flash component SoundCurves.swf. with / in the end
        /// </summary>
        public string FlashComponentPath { get; set; }

        /// <summary>
        /// user sound curve object id
        /// </summary>
        [ClientPropertyName("userObjectId")]
        [ExtenderControlProperty()]
        public string UserCurveObjectId {
            // Exposes the fixed object id so the client behavior can find the Flash object that
            // sc_insert_generic created with the same id.
            get {
                return UserObjectId;
            }
        }

        /// <summary>
        /// model sound curve object id
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("modelObjectId")]
        public string ModelCurveObjectId {
            get {
                return ModelObjectId;
            }
        }

        /// <summary>
        /// These ids are constants shared by every instance, and the script below is registered
        /// under one fixed key, which ScriptManager registers once per page, so a page carries one
        /// set of these elements and one loader.
        /// </summary>
        private  const string ModelContainerId = "CurvesContainerModel";
        private  const string UserContainerId = "CurvesContainerUser";
        private  const string ModelObjectId = "SoundCurvesModel";
        private  const string UserObjectId = "SoundCurvesUser";

        private void RegisterClientScript() {
            string insertModelCurve = string.Empty;
            string insertUserCurve = string.Empty;
            string enableModelCurve = string.Empty;
            string enableUserCurve = string.Empty;
            string drawWithDelay = string.Empty;

            // model curve
            if(this.IsDrawModelSoundCurve) {
                // FlashComponentPath is prefixed directly to the file name, so it needs its
                // trailing slash: /flash/ gives /flash/SoundCurves.swf, while null gives plain
                // SoundCurves.swf.
                insertModelCurve = string.Format(System.Globalization.CultureInfo.CurrentCulture, "sc_insert_generic('{0}SoundCurves.swf','{1}','{2}','{3}',438,87);", this.FlashComponentPath, ModelContainerId, ModelObjectId, this.BehaviorID);
            }

            // user curve
            if(this.IsDrawUserSoundCurve) {
                insertUserCurve = string.Format(System.Globalization.CultureInfo.CurrentCulture, "sc_insert_generic('{0}SoundCurves.swf','{1}','{2}','{3}',438,87);", this.FlashComponentPath, UserContainerId, UserObjectId, this.BehaviorID);
                // With the default color this yields
                // sc_draw_generic('SoundCurvesUser','<basic>','<wave>','73D693'); which becomes
                // the body of the delayed call built next.
                enableUserCurve = string.Format(System.Globalization.CultureInfo.CurrentCulture, "sc_draw_generic('{0}','{1}','{2}','{3}');", UserObjectId, this.UserParameterCurveBasic, this.UserParameterCurveWave, this.UserCurveColor);
            }

            //draw curve after delay.
            drawWithDelay = string.Format(
                System.Globalization.CultureInfo.CurrentCulture, 
				"window.setTimeout( \"{0}{1}\",500);", 
				enableModelCurve, 
				enableUserCurve
			);

            // add behaviour javascript code on load
            StringBuilder sb = new StringBuilder();
            // Sys.Application raises load again after each partial postback, so the loader removes
            // itself on its first run and the Flash objects are inserted only once.
            sb.Append("Sys.Application.add_load(loadSoundCurves);");
            sb.Append("function loadSoundCurves()");
            sb.Append("{");
            sb.Append("  Sys.Application.remove_load(loadSoundCurves);");
            sb.Append(insertModelCurve);
            sb.Append(insertUserCurve);
            // The draw runs 500 ms after insertion; when the user curve is off the timeout string
            // is empty and does nothing.
            sb.Append(drawWithDelay);
            sb.Append("}");

            // The final true wraps the text in script tags; the key is registered against the page
            // type, not this control.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "InsertSoundCurverFlash", sb.ToString(), true);
        }

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            // Built in pre-render, so the script uses property values set before this point;
            // changes made later do not reach it.
            this.RegisterClientScript();
        }
    }

    /// <summary>
    /// designer of the sound curves extender
    /// </summary>
    [System.Web.UI.TargetControlType(typeof(System.Web.UI.ExtenderControl))]
    public class SoundCurvesExtenderDesigner: ControlDesigner {
    }
}
