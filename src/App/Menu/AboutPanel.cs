/*
 * Fills a given panel with an about screen: three centred text labels stacked from y = 50, then a
 * two-by-two grid of MenuEntry tiles that open web addresses. All layout is computed once in the
 * constructor from the panel's width and from the bottoms of controls already placed, so each
 * control's position depends on the one before it. Nothing changes after construction except the
 * tiles' left-click handlers, which pass an address from Localization.Strings to Process.Start.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace App.Menu
{
	public class AboutPanel
	{
		private Label lblCreated;
		private Label lblSpecialThanks;
		private Panel _workingPanel;

		/// <summary>
		/// The panel's Width is read here for every label width and tile position, so resizing the
		/// panel later does not move these controls.
		/// </summary>
		public AboutPanel(Panel workingPanel)
		{
			_workingPanel = workingPanel;
			_workingPanel.BringToFront();

			// Shared by the version and credit labels; the thanks label makes its own 10-point
			// font.
			System.Drawing.Font font = new System.Drawing.Font(Localization.Strings.FontName(), 11f);
			System.Drawing.Color fontColor = System.Drawing.Color.Beige;

			Label lblVersion = new System.Windows.Forms.Label();
			lblVersion.Location = new System.Drawing.Point(0, 50);
			lblVersion.Size = new System.Drawing.Size(_workingPanel.Width, 20);
			lblVersion.Font = font;
			lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Version ver = new Version(Application.ProductVersion);
			lblVersion.Text = string.Format(Localization.Strings.VersionFormat(), Labels.Translate(Localization.Strings.VersionLabel()), ver.Major, ver.Minor, ver.Build, ver.Revision == 0 ? string.Empty : string.Format(Localization.Strings.RevisionFormat(), ver.Revision));
			lblVersion.BackColor = System.Drawing.Color.Transparent;
			lblVersion.ForeColor = fontColor;
			workingPanel.Controls.Add(lblVersion);

			lblCreated = new System.Windows.Forms.Label();
			lblCreated.Location = new System.Drawing.Point(lblVersion.Left, lblVersion.Bottom + 1);
			lblCreated.Size = new System.Drawing.Size(_workingPanel.Width, 20);
			lblCreated.Font = font;
			lblCreated.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lblCreated.Text = Labels.Translate(Localization.Strings.CreatedByText());
			lblCreated.BackColor = System.Drawing.Color.Transparent;
			lblCreated.ForeColor = fontColor;
			_workingPanel.Controls.Add(lblCreated);

			lblSpecialThanks = new System.Windows.Forms.Label();
			// Stacks under the credit line: the version label starts at y 50, the credit label at
			// 71 and this one at 93, so it ends at 153 and the tiles start at 153 + 14 = 167.
			lblSpecialThanks.Location = new System.Drawing.Point(lblVersion.Left, lblCreated.Bottom + 2);
			lblSpecialThanks.Size = new System.Drawing.Size(_workingPanel.Width, 60);
			lblSpecialThanks.Font = new System.Drawing.Font(Localization.Strings.FontName(), 10f);
			lblSpecialThanks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// Only the prefix and separator go through Labels.Translate; the two name parts are
			// inserted as returned.
			lblSpecialThanks.Text = Labels.Translate(Localization.Strings.ThanksPrefix()) + Localization.Strings.ThanksFirst() + Labels.Translate(Localization.Strings.ThanksSeparator()) + Localization.Strings.ThanksSecond();
			lblSpecialThanks.BackColor = System.Drawing.Color.Transparent;
			lblSpecialThanks.ForeColor = fontColor;
			_workingPanel.Controls.Add(lblSpecialThanks);

			MenuEntry webPageBox = new MenuEntry(Labels.Translate(Localization.Strings.WebsiteCaption()));
			// The left column's right edge ends 8 pixels left of the panel centre and the right
			// column starts 8 pixels right of it, leaving a 16-pixel gap.
			webPageBox.Location = new System.Drawing.Point(_workingPanel.Width / 2 - webPageBox.Width - 8, lblSpecialThanks.Bottom + 14);
			webPageBox.MouseClick += delegate(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					// Only a left click opens the address; other buttons do nothing.
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
						System.Diagnostics.Process.Start(Localization.Strings.WebsiteUrl());
				};
			_workingPanel.Controls.Add(webPageBox);

			MenuEntry supportBox = new MenuEntry(Labels.Translate(Localization.Strings.SupportCaption()));
			supportBox.Location = new System.Drawing.Point(_workingPanel.Width / 2 + 8, lblSpecialThanks.Bottom + 14);
			supportBox.MouseClick += delegate(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
						System.Diagnostics.Process.Start(Localization.Strings.SupportUrl());
				};
			_workingPanel.Controls.Add(supportBox);

			// Feedback and donation captions are passed without Labels.Translate, unlike the first two
			// tiles.
			MenuEntry feedbackBox = new MenuEntry(Localization.Strings.FeedbackCaption());
			// Second grid row, 2 pixels below the tile above it in the same column.
			feedbackBox.Location = new System.Drawing.Point(_workingPanel.Width / 2 - webPageBox.Width - 8, webPageBox.Bottom + 2);
			feedbackBox.MouseClick += delegate(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
						System.Diagnostics.Process.Start(Localization.Strings.FeedbackUrl());
				};
			_workingPanel.Controls.Add(feedbackBox);

			MenuEntry donateBox = new MenuEntry(Localization.Strings.DonationCaption());
			donateBox.Location = new System.Drawing.Point(_workingPanel.Width / 2 + 8, supportBox.Bottom + 2);
			donateBox.MouseClick += delegate(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
						System.Diagnostics.Process.Start(Localization.Strings.DonationUrl());
				};
			_workingPanel.Controls.Add(donateBox);
		}
	}
}
