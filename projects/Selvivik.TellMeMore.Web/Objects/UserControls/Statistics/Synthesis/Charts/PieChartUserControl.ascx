<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PieChartUserControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts.PieChartUserControl" %>
<%@ Register Assembly="Infragistics2.WebUI.UltraWebChart.v8.3" Namespace="Infragistics.WebUI.UltraWebChart" TagPrefix="igchart" %>
<%@ Register Assembly="Infragistics2.WebUI.UltraWebChart.v8.3" Namespace="Infragistics.UltraChart.Resources.Appearance" TagPrefix="igchartprop" %>
<igchart:UltraChart ID="MainPieChart" runat="server" BackgroundImageFileName="" BorderColor="Black"
    BorderWidth="1px" ChartType="PieChart3D"
    EmptyChartText="Data Not Available. Please call UltraChart.Data.DataBind() after setting valid Data.DataSource"
    Transform3D-XRotation="50" Version="8.3" Transform3D-Scale="100" ImagePipePageName="~/ImagePipe.aspx">
    <Tooltips BackColor="White" BorderColor="DarkGray" Font-Bold="False" Font-Italic="False"
        Font-Overline="False" Font-Strikeout="False" Font-Underline="False"
        FormatString="&lt;CUSTOM_TOOLTIP&gt;" Padding="10" />
    <Border Thickness="0" />
    <DeploymentScenario Scenario="Session" />
    <PieChart3D RadiusFactor="100">
        <Labels Visible="False" />
    </PieChart3D>
    <ColorModel AlphaLevel="255" ColorBegin="Blue" ColorEnd="Silver" ModelStyle="LinearRange" />
    <Effects>
        <Effects>
            <igchartprop:GradientEffect />
        </Effects>
    </Effects>
    <Axis>
        <PE ElementType="None" Fill="Cornsilk" />
        <X LineThickness="1" TickmarkInterval="0" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="DimGray" HorizontalAlign="Near" ItemFormatString="&lt;ITEM_LABEL&gt;"
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="DimGray" FormatString="" HorizontalAlign="Near"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </X>
        <Y LineThickness="1" TickmarkInterval="10" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="DimGray" HorizontalAlign="Far" ItemFormatString="&lt;DATA_VALUE:00.##&gt;"
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="DimGray" FormatString="" HorizontalAlign="Far"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </Y>
        <Y2 LineThickness="1" TickmarkInterval="10" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="Gray" HorizontalAlign="Near" ItemFormatString="&lt;DATA_VALUE:00.##&gt;"
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="Gray" FormatString="" HorizontalAlign="Near"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </Y2>
        <X2 LineThickness="1" TickmarkInterval="0" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="Gray" HorizontalAlign="Far" ItemFormatString="&lt;ITEM_LABEL&gt;"
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="Gray" FormatString="" HorizontalAlign="Far"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </X2>
        <Z LineThickness="1" TickmarkInterval="0" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="DimGray" HorizontalAlign="Far" ItemFormatString=""
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="DimGray" HorizontalAlign="Far"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </Z>
        <Z2 LineThickness="1" TickmarkInterval="0" TickmarkStyle="Smart" Visible="False">
            <MajorGridLines AlphaLevel="255" Color="Gainsboro" DrawStyle="Dot" Thickness="1" Visible="True" />
            <MinorGridLines AlphaLevel="255" Color="LightGray" DrawStyle="Dot" Thickness="1" Visible="False" />
            <Labels Font="Verdana, 7pt" FontColor="Gray" HorizontalAlign="Near" ItemFormatString=""
                Orientation="Horizontal" VerticalAlign="Center" Visible="False">
                <SeriesLabels Font="Verdana, 7pt" FontColor="Gray" HorizontalAlign="Near"
                    Orientation="Horizontal" VerticalAlign="Center">
                    <Layout Behavior="Auto" />
                </SeriesLabels>
                <Layout Behavior="Auto" />
            </Labels>
        </Z2>
    </Axis>
    <Legend BorderThickness="0" Location="Bottom" Visible="True"
        FormatString=" &lt;ITEM_LABEL&gt; (&lt;DATA_VALUE:#0.00&gt;%)" SpanPercentage="40" />
</igchart:UltraChart>
