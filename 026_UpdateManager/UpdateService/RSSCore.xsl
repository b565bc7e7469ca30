<?xml version="1.0" encoding="utf-8"?>
<!-- Plain placeholder style sheet: shows the text of each part of the update description (minoza-rss-top) as a paragraph. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/minoza-rss-top">
    <html>
      <body>
        <xsl:for-each select="*[name() != 'def_code']">
          <p><xsl:value-of select="." /></p>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
