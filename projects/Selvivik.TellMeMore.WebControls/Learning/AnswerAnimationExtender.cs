using System.Globalization;
using System.Web.UI;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	/// <summary>
	/// Plays the answer animation in the browser on the target control once Start has been called
	/// during the request.
	/// </summary>
	[AjaxControlToolkit.ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationBehavior",
	 "Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerAnimationExtender.Script.AnswerAnimationBehavior.js")]
	[System.ComponentModel.Designer("Selvivik.TellMeMore.WebControls.Learning.AnswerAnimationDesigner, Selvivik.TellMeMore.WebControls.Learning")]
	[TargetControlType(typeof(Control))]
	public class AnswerAnimationExtender : Selvivik.Web.WebControls.AjaxExtenderControlBase
	{
		#region Fields
		private bool _startAnimation;
		private string _answerClientId;
		private string _computerAnswerClientId;
		private string _onClientAnswerAnimationFinished;
		private string _onClientComputerAnswerAnimationFinished;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AnswerAnimationExtender"/> class.
		/// </summary>
		public AnswerAnimationExtender()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnswerAnimationExtender"/> class.
		/// </summary>
		/// <param name="answerClientId">The answer client id.</param>
		/// <param name="computerAnswerClientId">The computer answer client id.</param>
		public AnswerAnimationExtender(string answerClientId, string computerAnswerClientId)
		{
			_answerClientId = answerClientId;
			_computerAnswerClientId = computerAnswerClientId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnswerAnimationExtender"/> class.
		/// </summary>
		/// <param name="answerClientId">The answer client id.</param>
		/// <param name="computerAnswerClientId">The computer answer client id.</param>
		/// <param name="onClientAnswerAnimationFinished">The on client answer animation finished.</param>
		/// <param name="onClientComputerAnswerAnimationFinished">The on client computer answer animation finished.</param>
		public AnswerAnimationExtender(string answerClientId, string computerAnswerClientId, string onClientAnswerAnimationFinished, string onClientComputerAnswerAnimationFinished)
			: this(answerClientId, computerAnswerClientId)
		{
			_onClientAnswerAnimationFinished = onClientAnswerAnimationFinished;
			_onClientComputerAnswerAnimationFinished = onClientComputerAnswerAnimationFinished;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the answer client id.
		/// </summary>
		/// <value>The answer client id.</value>
		[AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("answerId")]
		public string AnswerClientId
		{
			get
			{
				return _answerClientId;
			}
			set
			{
				_answerClientId = value;
			}
		}

		/// <summary>
		/// Gets or sets the computer answer client id.
		/// </summary>
		/// <value>The computer answer client id.</value>
		[AjaxControlToolkit.ExtenderControlProperty, AjaxControlToolkit.ClientPropertyName("computerAnswerId")]
		public string ComputerAnswerClientId
		{
			get
			{
				return _computerAnswerClientId;
			}
			set
			{
				_computerAnswerClientId = value;
			}
		}

		/// <summary>
		/// Gets or sets the on client answer animation finished.
		/// </summary>
		/// <value>The on client answer animation finished.</value>
		[AjaxControlToolkit.ExtenderControlEvent, AjaxControlToolkit.ClientPropertyName("answerAnimationFinished")]
		public string OnClientAnswerAnimationFinished
		{
			get
			{
				return _onClientAnswerAnimationFinished;
			}
			set
			{
				_onClientAnswerAnimationFinished = value;
			}
		}

		/// <summary>
		/// Gets or sets the on client computer answer animation finished.
		/// </summary>
		/// <value>The on client computer answer animation finished.</value>
		[AjaxControlToolkit.ExtenderControlEvent, AjaxControlToolkit.ClientPropertyName("computerAnswerAnimationFinished")]
		public string OnClientComputerAnswerAnimationFinished
		{
			get
			{
				return _onClientComputerAnswerAnimationFinished;
			}
			set
			{
				_onClientComputerAnswerAnimationFinished = value;
			}
		}

		/// <summary>
		/// Gets the animation script that needs to be executed.
		/// </summary>
		/// <value>The animation script.</value>
		public string AnimationScript
		{
			get
			{
				CultureInfo cultureInfo = CultureInfo.CurrentCulture;
				// Double braces are literal braces in string.Format. The zero delay lets the call
				// run after the current script, so $find can find the behavior.
				const string ANIMATION_SCRIPT = "setTimeout(function() {{$find('{0}').animateAnswer(); }}, 0);";
				return string.Format(cultureInfo, ANIMATION_SCRIPT, BehaviorID);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Starts this extender's animation.
		/// </summary>
		public void Start()
		{
			// Only sets a flag; the script is registered in OnPreRender, so Start must be called
			// before that stage to take effect in this response.
			_startAnimation = true;
		}

		/// <summary>
		/// Starts this extender's animation.
		/// </summary>
		/// <param name="answerClientId">The answer client id.</param>
		/// <param name="computerAnswerClientId">The computer answer client id.</param>
		public void Start(string answerClientId, string computerAnswerClientId)
		{
			AnswerClientId = answerClientId;
			ComputerAnswerClientId = computerAnswerClientId;

			Start();
		}

		/// <summary>
		/// Starts this extender's animation.
		/// </summary>
		/// <param name="answerClientId">The answer client id.</param>
		/// <param name="computerAnswerClientId">The computer answer client id.</param>
		/// <param name="onClientAnswerAnimationFinished">The on client answer animation finished.</param>
		/// <param name="onClientComputerAnswerAnimationFinished">The on client computer answer animation finished.</param>
		public void Start(string answerClientId, string computerAnswerClientId, string onClientAnswerAnimationFinished, string onClientComputerAnswerAnimationFinished)
		{
			// Sets the callbacks before the ids are set; the other overload only sets ids, so
			// these values stay in place.
			_onClientAnswerAnimationFinished = onClientAnswerAnimationFinished;
			_onClientComputerAnswerAnimationFinished = onClientComputerAnswerAnimationFinished;

			Start(answerClientId, computerAnswerClientId);
		}

		#endregion

		#region Overrides

		protected override void OnPreRender(System.EventArgs e)
		{
			if (_startAnimation)
			{
				// A fresh Guid key every time, so several extenders on one page each register
				// their own startup script instead of replacing each other.
				ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), System.Guid.NewGuid().ToString(), AnimationScript, true);
			}

			base.OnPreRender(e);
		}
		#endregion
	}
}
