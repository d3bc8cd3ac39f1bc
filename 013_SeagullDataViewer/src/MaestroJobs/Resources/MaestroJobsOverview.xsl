<?xml version="1.0" encoding="utf-8"?>
<!-- The overview page of a printer job: the fields of the serialized MaestroJobDetails as rows of
     caption and value. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-16" indent="no"/>
  <xsl:template match="/MaestroJobDetails">
    <html>
      <head>
        <style type="text/css">
          body { font: 12px Tahoma, "Bitstream Vera Sans", Verdana, Helvetica, sans-serif; margin: 6px; }
          h3 { font-size: 13px; margin: 0 0 6px 0; }
          td { padding: 1px 8px 1px 0; vertical-align: top; }
          td.title { color: #404040; white-space: nowrap; }
        </style>
      </head>
      <body>
        <h3><xsl:value-of select="Document"/></h3>
        <table>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Document'"/><xsl:with-param name="value" select="Document"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Status'"/><xsl:with-param name="value" select="CurrentState"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Created'"/><xsl:with-param name="value" select="Created"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Computer'"/><xsl:with-param name="value" select="Computer"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Printer'"/><xsl:with-param name="value" select="Printer"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'User'"/><xsl:with-param name="value" select="User"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Client'"/><xsl:with-param name="value" select="Client"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Total pages'"/><xsl:with-param name="value" select="TotalPages"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Printed pages'"/><xsl:with-param name="value" select="PrintedPages"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Size'"/><xsl:with-param name="value" select="Size"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Errors'"/><xsl:with-param name="value" select="NumberOfErrors"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Warnings'"/><xsl:with-param name="value" select="NumberOfWarnings"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Data type'"/><xsl:with-param name="value" select="DataType"/></xsl:call-template>
          <xsl:call-template name="row"><xsl:with-param name="title" select="'Print processor'"/><xsl:with-param name="value" select="PrintProcessor"/></xsl:call-template>
        </table>
      </body>
    </html>
  </xsl:template>
  <xsl:template name="row">
    <xsl:param name="title"/>
    <xsl:param name="value"/>
    <tr>
      <td class="title"><xsl:value-of select="$title"/>:</td>
      <td><xsl:value-of select="$value"/></td>
    </tr>
  </xsl:template>
</xsl:stylesheet>
