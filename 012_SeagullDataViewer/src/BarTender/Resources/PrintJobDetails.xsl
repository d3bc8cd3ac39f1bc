<?xml version="1.0" encoding="utf-8"?>
<!-- The details page of a print job: each field of the serialized PrintJob that Details gave a
     Title (its localized caption), as a row of caption and value, in the order of the fields. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-16" indent="no"/>
  <xsl:template match="/PrintJob">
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
        <h3><xsl:value-of select="JobName"/></h3>
        <table>
          <xsl:for-each select="*[@Title]">
            <tr>
              <td class="title"><xsl:value-of select="@Title"/>:</td>
              <td><xsl:value-of select="."/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
